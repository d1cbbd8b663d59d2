/*
 * Runs the garage car-purchase panel: its slide-in animation, its labels and its buy action. Start
 * builds one reusable HOTween sequence. Playing it forward slides three panels up from 280 units
 * below, brings the arrows in from ±150 and fades in the offer label. A zero-length first tween
 * refreshes the labels at its start and sets Closed when rewound, and a closing tween sets Open at
 * the end. Show and ShowNoArrows play the sequence from Closed. From Open they rewind it and
 * re-show once Closed. updateInfo fills the labels from `car` in either its purchased or for-sale
 * layout, and Buy spends cash and switches to that layout.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Path;

public class CarBuyMenu : MonoBehaviour {

	/// <summary>
	/// Dummy tween target whose tweens only carry the sequence's start, rewind and complete
	/// callbacks.
	/// </summary>
	public float tempEnd;
	
	public state _state = state.Closed;

	Sequence sequence;
	
	public UILabel lableCost;
	public UILabel carNameLabel;
	public UILabel offerLabel;
	public UISprite CarBadgeSprite;
	public UISlicedSprite buttonSprite;

	public GameObject LeftArrow;
	public GameObject RightArrow;

	public GarageCarInfo _GarageCarInfo;

	public GarageCameraController _GarageCameraController;


	public Transform left;
	public Transform Center;
	public Transform right;

	public GameObject buyLabelGO;

	public UITable tabel;

	public GameObject coinTrans;

	public UISprite LowSpecSprite;
	public UISprite HignSpecSprite;
	public UISprite dashSpecSprite;

	public Transform highTrans;
	public Transform SpecTrans;

	/// <summary>
	/// Layout positions captured in Start, restored for non-S cars after the S-spec layout has
	/// moved the transforms.
	/// </summary>
	Vector3 highDefault;
	Vector3 SpecDefault;

	public float Cost;

	public UpgradeCarNode car;

	public bool offerOn;

	public int CostOg;

	void Start(){

		highDefault = highTrans.localPosition;
		SpecDefault = SpecTrans.localPosition;

		LeftArrow.transform.localPosition = new Vector3(-150,0,0);
		RightArrow.transform.localPosition = new Vector3(150,0,0);

		left.localPosition = (Vector3.down*280f);
		Center.localPosition = (Vector3.down*280f);
		right.localPosition = (Vector3.down*280f);

		// AutoKill off keeps the sequence alive, so it can be played backwards and forwards
		// repeatedly.
		sequence = (new Sequence (new SequenceParms ().AutoKill (false)));
		transform.localPosition = (Vector3.down*280f);
		sequence.Insert (0, HOTween.To (this, 0.01f, new TweenParms ().Prop ("tempEnd", 1).Ease (EaseType.EaseOutSine).OnStart (updateInfo).OnRewinded (setClosed)));

		//Menu
		sequence.Insert (0.01f, HOTween.To (left, 0.85f, new TweenParms ().Prop ("localPosition",  (Vector3.zero)).Ease (EaseType.EaseOutSine)));
		sequence.Insert (0.01f, HOTween.To (Center, 0.85f, new TweenParms ().Prop ("localPosition",  (Vector3.zero)).Ease (EaseType.EaseOutSine)));
		sequence.Insert (0.01f, HOTween.To (right, 0.85f, new TweenParms ().Prop ("localPosition",  (Vector3.zero)).Ease (EaseType.EaseOutSine)));
		//Arrows and offer
		sequence.Insert (0.01f, HOTween.To (LeftArrow.transform, 0.85f, new TweenParms().Prop("localPosition", (new Vector3(0f,0,0))).Ease(EaseType.EaseOutSine)));
		sequence.Insert (0.01f, HOTween.To (RightArrow.transform, 0.85f, new TweenParms().Prop("localPosition", (new Vector3(0f,0,0))).Ease(EaseType.EaseOutSine)));
		sequence.Insert (0.01f, HOTween.To (offerLabel, 0.85f, new TweenParms().Prop("alpha", (1)).Ease(EaseType.EaseOutSine)));
		//Complete
		sequence.Insert (sequence.duration, HOTween.To (this, 0.1f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseOutSine).OnComplete(setOpen)));
	}

	public Transform optionsTranform;
	public Transform PaintsTranform;

	void setOpen(){
		_state = state.Open;
	}
	
	void setClosed(){
		_state = state.Closed;
	}

	/// <summary>
	/// Price multiplier: 1 is full price, 0.75 is 25% off.
	/// </summary>
	public float Discount = 1;

	public void Show(){

		// Show resets the discount and hides the offer label; ShowNoArrows leaves the discount as
		// set elsewhere.
		Discount = 1;

		offerLabel.enabled = false;


		LeftArrow.SetActive(true);
		RightArrow.SetActive(true);

		// While Moving, neither branch runs, so the call only resets the label and arrows.
		if(_state == state.Closed){
			_state = state.Moving;
			sequence.PlayForward();
		}
		
		if(_state == state.Open){
			_state = state.Moving;
			// Rewinding ends in setClosed via the first tween's rewind callback, which lets ReShow
			// continue.
			Hide();
			StartCoroutine(ReShow());
		}
		
	}

	public void ShowNoArrows(){

		offerLabel.enabled = true;

		LeftArrow.SetActive(false);
		RightArrow.SetActive(false);

		if(_state == state.Closed){
			_state = state.Moving;
			sequence.PlayForward();
		}
		
		if(_state == state.Open){
			_state = state.Moving;
			Hide();
			StartCoroutine(ReShow());
		}
		
	}
	
	public void Hide(){
		sequence.PlayBackwards();
	}
	
	IEnumerator ReShow(){
		while(_state != state.Closed){
			yield return null;
		}
		// Chooses the variant by the offer label's state; Show has already disabled it, so a
		// re-show from Show goes to Show.
		if(offerLabel.enabled){
			ShowNoArrows();
		}else{
			Show();
		}
	}

	void Update(){

	}

	public enum state{
		Closed,
		Moving,
		Open
	}

	public bool showInfo;

	public void updateInfo(){


		// Purchased layout: grey button, localized "PURCHASED" text, and coin and buy label
		// hidden.
		if(car.Purcased == true){
			carNameLabel.text = car.Name;
			buyLabelGO.SetActive(false);
			lableCost.text = Language.Get("PURCHASED","MAIN_MENU");
			coinTrans.SetActive(false);
			buttonSprite.spriteName = "GrayButton";
			lableCost.effectColor = Color.gray;
			if(car.S_Spec == false){

				// An unmatched spec leaves the sprite name as it was.
				switch (car.startSpec) {
				case UpgradeCarNode.Spec.F_Spec:
					LowSpecSprite.spriteName = "Spec_F";
					break;
				case 	UpgradeCarNode.Spec.E_Spec:
					LowSpecSprite.spriteName = "Spec_E";
					break;
				case 	UpgradeCarNode.Spec.D_Spec:
					LowSpecSprite.spriteName = "Spec_D";
					break;
				case 	UpgradeCarNode.Spec.C_Spec:
					LowSpecSprite.spriteName = "Spec_C";
					break;
				case 	UpgradeCarNode.Spec.B_Spec:
					LowSpecSprite.spriteName = "Spec_B";
					break;
				case 	UpgradeCarNode.Spec.A_Spec:
					LowSpecSprite.spriteName = "Spec_A";
					break;
				}

				switch (car.maxSpec) {
				case UpgradeCarNode.Spec.F_Spec:
					HignSpecSprite.spriteName = "Spec_F";
					break;
				case 	UpgradeCarNode.Spec.E_Spec:
					HignSpecSprite.spriteName = "Spec_E";
					break;
				case 	UpgradeCarNode.Spec.D_Spec:
					HignSpecSprite.spriteName = "Spec_D";
					break;
				case 	UpgradeCarNode.Spec.C_Spec:
					HignSpecSprite.spriteName = "Spec_C";
					break;
				case 	UpgradeCarNode.Spec.B_Spec:
					HignSpecSprite.spriteName = "Spec_B";
					break;
				case 	UpgradeCarNode.Spec.A_Spec:
					HignSpecSprite.spriteName = "Spec_A";
					break;
				}
				
				LowSpecSprite.color = Color.white;
				dashSpecSprite.color = Color.white;

				SpecTrans.localPosition = SpecDefault;
				highTrans.localPosition = highDefault;

			}else{
				// S-spec cars hide the low and dash sprites with a clear colour and move the high
				// and spec transforms to fixed positions.
				LowSpecSprite.color = Color.clear;
				dashSpecSprite.color = Color.clear;

				highTrans.localPosition = new Vector3(90,-31,-28);
				SpecTrans.localPosition = new Vector3(159,-26,-28);

				LowSpecSprite.spriteName = "Spec_S";
				HignSpecSprite.spriteName = "Spec_S";
			}

		}else{

			if(offerOn){
				Debug.Log("SET carNameLabel.text " + Cost );
				// On offer: CostOg 1000 with Discount 0.75 gives Cost 750, a strike-through note
				// of 1000 and "LIMITED TIME\n25% OFF".
				carNameLabel.text = car.Name + "\nWas [AA0000]$" + CostOg;
				Cost = CostOg * Discount;
				offerLabel.text = "LIMITED TIME\n" + ( (1f-Discount)*100f ) + "% OFF";
			}else{
				carNameLabel.text = car.Name;
				Cost = car.cost;
			}
			coinTrans.SetActive(true);
			buyLabelGO.SetActive(true);
			// Shown and charged price is floored, e.g. 749.5 becomes 749.
			int flCost = Mathf.FloorToInt(Cost);
			lableCost.text = flCost.ToString();

			lableCost.effectColor = Color.cyan;
			buttonSprite.spriteName = "BlueButton";

			if(car.S_Spec == false){

				// This branch compares the int results of getStartSpec and getMaxSpec, while the
				// purchased branch reads the startSpec and maxSpec fields.
				switch (car.getStartSpec()) {
				case (int)UpgradeCarNode.Spec.F_Spec:
					DDebugger.LogError("LOW SPEC - Spec_F");
					LowSpecSprite.spriteName = "Spec_F";
					break;
				case (int)UpgradeCarNode.Spec.E_Spec:
					DDebugger.LogError("LOW SPEC - E");
					LowSpecSprite.spriteName = "Spec_E";
					break;
				case (int)UpgradeCarNode.Spec.D_Spec:
					DDebugger.LogError("LOW SPEC - D");
					LowSpecSprite.spriteName = "Spec_D";
					break;
				case (int)UpgradeCarNode.Spec.C_Spec:
					DDebugger.LogError("LOW SPEC - C");
					LowSpecSprite.spriteName = "Spec_C";
					break;
				case (int)UpgradeCarNode.Spec.B_Spec:
					DDebugger.LogError("LOW SPEC - B");
					LowSpecSprite.spriteName = "Spec_B";
					break;
				case (int)UpgradeCarNode.Spec.A_Spec:
					DDebugger.LogError("LOW SPEC - A");
					LowSpecSprite.spriteName = "Spec_A";
					break;
				}

				switch (car.getMaxSpec()) {
				case (int)UpgradeCarNode.Spec.F_Spec:
					DDebugger.LogError("HIGH SPEC - F");
					HignSpecSprite.spriteName = "Spec_F";
					break;
				case (int)UpgradeCarNode.Spec.E_Spec:
					DDebugger.LogError("HIGH SPEC - E");
					HignSpecSprite.spriteName = "Spec_E";
					break;
				case (int)UpgradeCarNode.Spec.D_Spec:
					DDebugger.LogError("HIGH SPEC - D");
					HignSpecSprite.spriteName = "Spec_D";
					break;
				case (int)UpgradeCarNode.Spec.C_Spec:
					DDebugger.LogError("HIGH SPEC - C");
					HignSpecSprite.spriteName = "Spec_C";
					break;
				case (int)UpgradeCarNode.Spec.B_Spec:
					DDebugger.LogError("HIGH SPEC - B");
					HignSpecSprite.spriteName = "Spec_B";
					break;
				case (int)UpgradeCarNode.Spec.A_Spec:
					DDebugger.LogError("HIGH SPEC - A");
					HignSpecSprite.spriteName = "Spec_A";
					break;
				}
				
				LowSpecSprite.color = Color.white;
				dashSpecSprite.color = Color.white;

				SpecTrans.localPosition = SpecDefault;
				highTrans.localPosition = highDefault;

			}else{
				LowSpecSprite.color = Color.clear;
				dashSpecSprite.color = Color.clear;

				highTrans.localPosition = new Vector3(90,-31,-28);
				SpecTrans.localPosition = new Vector3(159,-26,-28);

				LowSpecSprite.spriteName = "Spec_S";
				HignSpecSprite.spriteName = "Spec_S";
			}
		}

		// Makes the NGUI table lay out its children again after the label sizes change.
		tabel.repositionNow = true;
	}

	public void updateInfoAfter(float time){
		StartCoroutine(UpdateInfoAfter(time));
	}

	IEnumerator UpdateInfoAfter(float time){
		yield return new WaitForSeconds(time);
		updateInfo();
	}

	void ShowStats(bool isActive){
		print("ShowStats = " + isActive);
		if(isActive){
			_GarageCameraController.SwitchToAnimation();
		}
	}

	void ShowInfo(bool isActive){
		print("info = " + isActive);
		if(isActive){
			showInfo = true;
			_GarageCarInfo.Show();
			_GarageCameraController.SwitchToInfoCam();
		}else{
			_GarageCarInfo.Hide();
			showInfo = false;
		}
	}

	/// <summary>
	/// The buy button: pays the shown price, marks the car bought and makes it the player's car. The
	/// first car, bought in the first-car shop, moves the career to stage 4 and its pop-up closes the shop.
	/// </summary>
	void Buy(){
		int price = Mathf.FloorToInt(Cost);
		// Does nothing when the car is already owned or the floored price exceeds the total cash.
		if(car.Purcased || price > CashMgr.getTotalCash()) return;
		CashMgr.spendCash(price);
		car.Purcased = true;
		UpgradeMgr.instance.totalBought++;
		TournamentGarageMgr.instance.currentCarNumber = car.carNumber;
		TournamentGarageMgr.instance.SAVE();
		TournamentGarageMgr.instance._CashButton.ChangeTotalCash(true, false, false, false, 0f);
		// Refreshes the panel, which now takes the purchased layout.
		updateInfo();
		if(TournamentGarageMgr.instance._MenuState == TournamentGarageMgr.MenuState.BuyFirstCarsOpen)
		{
			CareerMgr.instance.careerStage = 4;
			CareerMgr.instance.SAVE();
			TournamentGarageMgr.instance._MultiMessage.Show(CareerMgr.instance.BOUGHT_FIRST_CAR, 6);
		}
	}

	public void Left(){
		print("Left");
		// ShowPaint(false) only logs; its camera switch runs for true alone.
		ShowPaint(false);
		TournamentGarageMgr.instance.LastCar();
	}

	public void Right(){
		print("Right");
		ShowPaint(false);
		TournamentGarageMgr.instance.NextCar();
	}

	void ShowPaint(bool isActive){
		print("ShowPaint = " + isActive);
		if(isActive){
			_GarageCameraController.SwitchToSpinCam();
		}
	}

}
