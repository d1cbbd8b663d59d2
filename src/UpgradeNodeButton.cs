using UnityEngine;
using System;
using Holoville.HOTween;

/// <summary>
/// Holds the labels and sprites for one upgrade entry in the upgrade menu.
/// </summary>
public class UpgradeNodeButton : MonoBehaviour {

		public UILabel lable;
		public UILabel SubTitle;
		public UILabel Description;
		public UILabel PriceLabel;
		public UISprite Type;
		public UpgradeCatagory _UpgradeCatagory;
		public UpgradeNode _node;
		public UILabel BuyLabel1;
		public UILabel BuyLabel2;
		public UISprite ButtonSprite;
		public UISprite specSprite;
		public Transform iconHooks;
		public UpgradeMgr _UpgradeMgr;
		public UITable BuyButtonTable;
		public GameObject coinGO;
		public UISprite coinSprite;

		/// <summary>
		/// Called when this entry becomes the centred item, so the manager shows its node.
		/// </summary>
		void OnCenter ()
		{
				print ("OnCenter");
				UpgradeMgr.instance.ShowUpgradeNode (_node);
		}

		/// <summary>
		/// The card's buy button: pays for the upgrade, saves it, rebuilds the cards and shows the
		/// car's new stats. A grade that rises plays on the spec bar and in the approval pop-up; leaving
		/// F is the FIA approval.
		/// </summary>
		void Buy ()
		{
				if (_node.purchased || _node.cost > CashMgr.getTotalCash ())
						return;
				UpgradeCarNode car = _node._UpgradeCarNode;
				int spec = car.getSpec ();
				CashMgr.spendCash (_node.cost);
				_node.purchased = true;
				_node.SAVE ();
				TournamentGarageMgr.instance._CashButton.ChangeTotalCash (true, false, false, false, 0f);
				UpgradeMgr.instance.AddUpgradesNodesMenuAll (car.carNumber, UpgradeMgr.instance.tempSpec);
				UpgradeMgr.instance.ShowUpgradeNode (_node);
				if (car.getSpec () > spec) {
						TournamentGarageMgr.instance._CarSpecBar.updateSpecBar (0f, true, car.getSpec ());
						TournamentGarageMgr.instance._FIAApproved.Play (spec == 0, spec, car.getSpec (), car.HitMaxSpec);
				}
		}


}
