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


}
