/*
 * Runs a stats panel that slides in and out with one reusable HOTween sequence and fills five
 * CarStatsRing dials. _state goes from Closed to Moving on Show, then to Open when the slide-in
 * completes, and back to Closed when the sequence rewinds; Show and ReShow read it to decide
 * whether to play, refresh or wait. Each update method works out a baseline and a new value per
 * stat and passes both to a ring, along with a lowerBetter flag that decides its colours. Awake
 * builds the sequence that Show and Hide play.
 */
using UnityEngine;
using System.Collections;

public class CarStatsPanel : MonoBehaviour 
{
	public enum state { Closed, Moving, Open }
	public state _state;

	void setOpen() { _state = CarStatsPanel.state.Open; }
	void setClosed() { _state = CarStatsPanel.state.Closed; }

	public  GameObject carObject;
	public UpgradeNode node;

	public CarStatsRing PowerBar;
	public CarStatsRing TransBar;
	public CarStatsRing MassBar;
	public CarStatsRing GripBar;
	public CarStatsRing BrakesBar;
	public CarStats _CarStats;

	public CarUpgradeSetup _CarUpgradeSetup;

	Holoville.HOTween.Sequence sequence;

	public float tempFloat;

	public bool hidden;

	public void updateInfo()
	{
		print("UPDATE ");
		// Returns silently when the car has no CarStats component, before the setup is checked.
		if(!carObject.GetComponent<CarStats>())
			return;

		if(!_CarUpgradeSetup)
		{
			DDebugger.LogError("No Setup");
			return;
		}
		_CarUpgradeSetup.FindForPurcased();

		_CarStats = carObject.GetComponent<CarStats>();
		
		float InitialTopSpeed = _CarUpgradeSetup.PurcasedSpec.Stat_TopSpeed_Current;
		float InitialZeroToSixty = _CarUpgradeSetup.PurcasedSpec.Stat_ZeroToSixty_Current;
		float InitialWeight = _CarUpgradeSetup.PurcasedSpec.Stat_Weight_Current;
		float InitialBreakingDistance = _CarUpgradeSetup.PurcasedSpec.Stat_BreakingDistance_Current;
		float InitialGrip = _CarUpgradeSetup.PurcasedSpec.Stat_Grip_Current;
		
	
		// Passing the same value twice sends each ring down its no-change branch, which animates
		// to the purchased value and clears any highlight. Zero-to-sixty, weight and braking
		// distance are flagged lower-is-better; top speed and grip are flagged higher-is-better.
		PowerBar.UpdateBarNew(InitialTopSpeed, InitialTopSpeed, false);
		TransBar.UpdateBarNew(InitialZeroToSixty, InitialZeroToSixty, true);
		MassBar.UpdateBarNew(InitialWeight, InitialWeight, true);
		GripBar.UpdateBarNew(InitialGrip, InitialGrip, false);
		BrakesBar.UpdateBarNew(InitialBreakingDistance, InitialBreakingDistance, true);
	}

	/// <summary>
	/// The setup and node parameters hide the fields of the same names, and unlike updateInfo this
	/// method does not call FindForPurcased first.
	/// </summary>
	public void updateInfoWithNode(UpgradeNode node, int currentCar, CarUpgradeSetup _CarUpgradeSetup)
	{
		DDebugger.LogError("updateInfoWithNode");

		_CarStats = carObject.GetComponent<CarStats>();
		
		float InitialTopSpeed 		= _CarUpgradeSetup.PurcasedSpec.Stat_TopSpeed_Current;
		float InitialZeroToSixty 	= _CarUpgradeSetup.PurcasedSpec.Stat_ZeroToSixty_Current;
		float InitialWeight 		= _CarUpgradeSetup.PurcasedSpec.Stat_Weight_Current;
		float InitialBreakingDistance = _CarUpgradeSetup.PurcasedSpec.Stat_BreakingDistance_Current;
		float InitialGrip 			= _CarUpgradeSetup.PurcasedSpec.Stat_Grip_Current;
		
		
		
		float CurrentTopSpeed 		= InitialTopSpeed;
		float CurrentZeroToSixty 	= InitialZeroToSixty;
		float Currentweight 		= InitialWeight;
		float CurrentBreakingDistance = InitialBreakingDistance;
		float CurrentGrip 			= InitialGrip;
		
		// Effects add up per stat, so duplicates stack: top speed 150 with effects +5 and +3
		// becomes 158, and the ring shows +8. Stat kinds outside these five cases are ignored.
		foreach(UpgradeStatEffects po in node.UpgradeStatEffectList._list)
		{
			switch(po.statEffects)
			{
			case(UpgradeStatEffects.StatEffects.TopSpeed):	CurrentTopSpeed += po.EffectStrength; break;
			case(UpgradeStatEffects.StatEffects.ZeroToSixty):	CurrentZeroToSixty += po.EffectStrength; break;
			case(UpgradeStatEffects.StatEffects.Wieght):	Currentweight += po.EffectStrength; break;
			case(UpgradeStatEffects.StatEffects.BreakingDistance):	CurrentBreakingDistance += po.EffectStrength; break;
			case(UpgradeStatEffects.StatEffects.Grip):	CurrentGrip += po.EffectStrength; break;
			}
		}
		
		PowerBar.UpdateBarNew(InitialTopSpeed, CurrentTopSpeed, false);
		TransBar.UpdateBarNew(InitialZeroToSixty, CurrentZeroToSixty, true);
		MassBar.UpdateBarNew(InitialWeight, Currentweight, true);
		GripBar.UpdateBarNew(InitialGrip, CurrentGrip, false);
		BrakesBar.UpdateBarNew(InitialBreakingDistance, CurrentBreakingDistance, true);
	}

	public void updateInfoWithDif()
	{
		float TopSpeed = 0;
		float ZeroToSixty = 0;
		float Weight = 0;
		float BreakingDistance = 0;
		float Grip = 0;
		float force = 0;

		Drivetrain drive = carObject.GetComponent<Drivetrain>();
		Axle Axle1 = carObject.GetComponent<Axles>().frontAxle;
		Axle Axle2 = carObject.GetComponent<Axles>().rearAxle;
		
		// These stats come from the car's physics components rather than the spec. Power is
		// maxPower times the multiplier, rounded. Transmission is shift time plus engine inertia
		// times 500, so 0.2 + 0.1 gives 150. Grip is 0.3 of the mass times both axles' forward
		// grip factors. Brakes average the two axles' friction torques.
		float InitialPower = Mathf.Round( drive.maxPower * drive.powerMultiplier);
		float InitialTrans = (drive.shiftTime + drive.engineInertia)*500;
		float InitialGrip = (carObject.rigidbody.mass * 0.3f) * ((Axle2.forwardGripFactor) + (Axle1.forwardGripFactor));
		float InitialBreak = (Axle1.brakeFrictionTorque + Axle2.brakeFrictionTorque) * 0.5f;




		float CurrentPower = Mathf.Round((drive.maxPower * (drive.powerMultiplier + TopSpeed)));
		float CurrentTrans = (drive.shiftTime + ZeroToSixty + (drive.engineInertia + Weight)) * 500;
		float CurrentGrip = ((carObject.rigidbody.mass + BreakingDistance ) * 0.3f) * (((Axle2.forwardGripFactor) + (Grip)) 
		                      + (Axle1.forwardGripFactor + Grip));
		float CurrentBreak = ((Axle1.brakeFrictionTorque + force) + (Axle2.brakeFrictionTorque + force)) * 0.5f;






		// The int casts truncate toward zero, so 149.9 is shown as 149.
		PowerBar.UpdateBarNew((int)InitialPower, (int)CurrentPower, false);
		TransBar.UpdateBarNew((int)InitialTrans, (int)CurrentTrans, false);
		MassBar.UpdateBarNew((int)carObject.rigidbody.mass, (int)(carObject.rigidbody.mass + BreakingDistance), true);
		GripBar.UpdateBarNew((int)InitialGrip, (int)CurrentGrip, false);
		BrakesBar.UpdateBarNew((int)InitialBreak, (int)CurrentBreak, false);
	}

	public void updateInfoPurchase()
	{
		DDebugger.LogError("updateInfoPurchase");
	}

	// Use this for initialization
	void Awake () 
	{
		// AutoKill(false) keeps the sequence after it finishes, so Show and Hide can replay it
		// forward and backward.
		sequence = new Holoville.HOTween.Sequence( new Holoville.HOTween.SequenceParms().AutoKill(false) );

		transform.localPosition = Vector3.up * 465;
		// The tempFloat tween has no visible effect; it carries the callbacks, running updateInfo
		// when playback starts and setClosed once the sequence rewinds to its beginning.
		sequence.Insert(0, 
		                Holoville.HOTween.HOTween.To(this, 
		           	0.75f, 
					new Holoville.HOTween.TweenParms()
		           	.Prop("tempFloat", 9)
		            .OnStart(updateInfo) // Execute something when the tween starts
		            .OnRewinded(setClosed)
					));
		
		// Slides the panel from y 465 to -23, starting 0.05 s in; only reaching the end sets Open.
		sequence.Insert(0.05f, 
		                Holoville.HOTween.HOTween.To(transform, 1.2f, new Holoville.HOTween.TweenParms()
		        .Prop("localPosition", new Vector3(0, -23.0f, 0)).Ease(Holoville.HOTween.EaseType.EaseOutCirc)
		        .OnComplete(setOpen) ));

		OnOff(gameObject, false);
	}

	void Start () 
	{
	}

	public void Show(string title, string message)
	{
		// Both checks run in order, but the first leaves _state at Moving, so at most one of them
		// applies; a call while Moving does nothing.
		if (_state == CarStatsPanel.state.Closed)
		{
			updateInfo();
			OnOff(gameObject, true);
			_state = CarStatsPanel.state.Moving;
			sequence.PlayForward();		}

		if (_state == CarStatsPanel.state.Open)
		{
			// From Open, the panel rewinds closed and ReShow reopens it once setClosed has fired.
			_state = CarStatsPanel.state.Moving;
			Hide();
			StartCoroutine(ReShow());
		}
	}

	public void Show()
	{
		if (_state == CarStatsPanel.state.Closed)
		{
			updateInfo();
			OnOff(gameObject, true);
			_state = CarStatsPanel.state.Moving;
			sequence.PlayForward();
		}
		
		if (_state == CarStatsPanel.state.Open)
		{
			updateInfo();
		}
	}

	public void Hide()
	{
		print("CarStatsPanel CarStatsPanel CarStatsPanel");
		sequence.PlayBackwards();
	}
	
	IEnumerator ReShow()
	{
		// Polls once per frame until the rewind callback marks the panel Closed.
		while (_state != CarStatsPanel.state.Closed)
			yield return null;
		
		Show();
	}

	void OnOff(GameObject obj, bool active)
	{
		// Recurses through descendants but never toggles obj itself, so the panel root stays
		// active and can still start coroutines such as ReShow.
		foreach (Transform t in obj.transform)
		{
			OnOff(t.gameObject, active);
			t.gameObject.SetActive(active);
		}
	}

	IEnumerator waitAndHide(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		// Only sets the flag once the delay has passed; nothing is hidden here.
		hidden = true;
	}

	public void ShowWithDelay(float delay)
	{
		StartCoroutine(waitAndShow(delay));
	}

	IEnumerator waitAndShow(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		Show();
	}
}
