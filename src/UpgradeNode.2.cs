/*
 * Describes one purchasable car upgrade: its text, cost, grade letter and purchased flag. Setup
 * reads the UpgradeCarNode two levels up the hierarchy and derives the object name and the save
 * key from it. SAVE and LOAD store the purchased flag under that key as 1 or 0. Setup (or a
 * serialized saveString and _UpgradeCarNode) must be in place before Start, SAVE or LOAD run.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UpgradeNode : MonoBehaviour {

		public int code;
		public string Title;
		public string SubTitle;
		public string Description;
		public int cost;
		/// <summary>
		/// Explicit integer values, so the numbers stay fixed if members are reordered.
		/// </summary>
		public enum Keys: int
		{
				none = 0,
				REDUCED_WIEGHT = 1,
				INCREASED_STIFFNESS = 2,
				IMPROVES_TOP_SPEED = 3,
				IMPROVES_TOP_SPEED_AND_ACC = 4,
				IMPROVES_GRIP = 5,
				IMPROVES_GRIP_AND_BREAKING = 6,
				IMPROVES_BREAKING = 7,
				IMPROVES_TOP_SPEED_ACC_MASS = 8,
				IMPROVES_ACC = 9,
				TUNE_UP = 10,
				SAFETY_1 = 11,
				FIRST_TIRES = 12,
				SRL_INSPENCTION = 13,
				IMPROVES_GEARBOX_TOP = 14,
				IMPROVES_GEARBOX_ACC = 15,
		}
		public Keys key;
		public bool updated;
		public UpgradeEffectList upgradeEffectList;
		public UpgradeStatEffectList UpgradeStatEffectList;
		public bool purchased;
		/// <summary>
		/// Grades run from lowest F to highest A. getSpec maps them to 0 through 5 in this order.
		/// </summary>
		public enum Spec
		{
				
				F_Spec,
				E_Spec,
				D_Spec,
				C_Spec,
				B_Spec,
				A_Spec
		}
		public Spec spec = Spec.E_Spec;
		public string saveString;
		public CarUpgradeSetup _CarUpgradeSetup;
		public UpgradeCarNode _UpgradeCarNode;
		public bool renameNow;
		private bool saveNameSetup;

		public void Setup ()
		{

				_UpgradeCarNode = transform.parent.parent.GetComponent<UpgradeCarNode> ();
				_CarUpgradeSetup = transform.parent.parent.GetComponent<CarUpgradeSetup> ();
				// Example: Title "Brakes" with D_Spec gives the name "Brakes_D" and the save key
				// CodeName + "_D_Bra". Title needs at least three characters, because the first
				// three are indexed directly.
				name = Title + "_" + getSpecLetter ();
				saveString = transform.parent.parent.GetComponent<UpgradeCarNode> ().CodeName + "_" + getSpecLetter () + "_" + Title [0] + Title [1] + Title [2];
		}

		IEnumerator Start ()
		{
			// Loads after 2.5 seconds, and only for the node whose car is the garage's current
			// car. Nodes of other cars keep their serialized purchased value.
			yield return new WaitForSeconds(2.5f);
				if (Application.isPlaying && TournamentGarageMgr.instance && TournamentGarageMgr.instance.currentCarNumber == _UpgradeCarNode.carNumber) {
						LOAD ();
				}
		}


		public int getSpec ()
		{
				int i = 0;
				switch (spec) {
				case Spec.F_Spec:
						i = 0;
						break;
				case Spec.E_Spec:
						i = 1;
						break;
				case Spec.D_Spec:
						i = 2;
						break;
				case Spec.C_Spec:
						i = 3;
						break;
				case Spec.B_Spec:
						i = 4;
						break;
				case Spec.A_Spec:
						i = 5;
						break;
				}
				return i;
		}

		public string getSpecLetter ()
		{
				// Stays empty only for a value outside the six grades.
				string Let = string.Empty;
				switch (spec) {
				case Spec.F_Spec:
						Let = "F";
						break;
				case Spec.E_Spec:
						Let = "E";
						break;
				case Spec.D_Spec:
						Let = "D";
						break;
				case Spec.C_Spec:
						Let = "C";
						break;
				case Spec.B_Spec:
						Let = "B";
						break;
				case Spec.A_Spec:
						Let = "A";
						break;
				}
				return Let;
		}

		public void RenameNow ()
		{
				Setup ();
		}
	
		public void FindSetup ()
		{
				_CarUpgradeSetup = gameObject.transform.parent.parent.GetComponent<CarUpgradeSetup> ();
		}

		//save system..

		public void SAVE ()
		{

				// Purchased is stored as 1, otherwise 0.
				DData.SetInt (saveString, bool2int (purchased));
		}


		public void LOAD ()
		{
				// Only a stored 1 reads back as purchased. Any other value, such as 0 or 2, gives
				// false.
				purchased = int2bool (DData.GetInt (saveString));
		}



		int bool2int (bool _bool)
		{
				int bb = 0;
				if (_bool) {
						bb = 1;
				}
				return bb;

		}

		bool int2bool (int _int)
		{

				bool _bool = false;
				if (_int == 1) {
						_bool = true;
				}
				return _bool;

		}
	



}
