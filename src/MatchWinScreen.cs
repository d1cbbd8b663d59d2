/*
 * Plays the end-of-match win screen as one timed HOTween sequence. Start shrinks the widgets to
 * their starting sizes and disables the panel. Show then enables the panel, fades the scene out
 * and switches off the main camera, and grows the team bar, title box, cars and score into view.
 * After that it opens the drop box and scrolls the medal grid one cell at a time while tweening
 * cashAmount up to each running total. Update copies cashAmount into the cash label every frame.
 * Once all other tweens have finished, enableDrag unlocks the panel and asks the match GUI manager
 * to show its continue control.
 */
using UnityEngine;
using Holoville.HOTween;

public class MatchWinScreen : MonoBehaviour {

	public GameObject MainTrans;
	public GameObject Car_Team1;
	public GameObject Car_Team2;
	public GameObject CashSprite_Off;
	public GameObject CashSprite_On;
	public GameObject DropBox_Back;
	public GameObject DropBox_Inner;
	public GameObject Lable_Score;
	public GameObject Lable_Team1;
	public GameObject Lable_Team2;
	public GameObject Lable_TotalCash;
	public GameObject Lable_Tournament_Name;
	public GameObject Lable_Tournament_Round;
	public GameObject Panel;
	public GameObject Grid;
	public GameObject TeamBar;
	public GameObject TeamBar_ScoreBox;
	public GameObject TeamBar_Flare;
	public GameObject TitleBox_Bar;
	public GameObject TitleBox_Inner;
	public GameObject Cover;
	public GameObject GlowCover;
	public GameObject DarkEdges;
	public Camera MainCamera;
	public GameObject BottemBar;
	/// <summary>
	/// Shown cash value, written only by tweens in Show. HOTween finds it by the string
	/// "cashAmount", so renaming the field breaks those tweens.
	/// </summary>
	public float cashAmount;
	public UILabel cashAmount_lable;
	/// <summary>
	/// Target of the last tween in Show, which exists only to fire StopRecord and enableDrag at the
	/// end of the sequence.
	/// </summary>
	public float temp;
	public MatchGUIMgr _MatchGUIMgr;

	/// <summary>
	/// Cover and GlowCover are looked up by tag here, so any values set in the inspector are
	/// replaced before Show uses them.
	/// </summary>
	void Awake(){
		MainCamera = GameObject.FindGameObjectWithTag("MainCamera").camera;
		cashAmount_lable = Lable_TotalCash.GetComponent<UILabel>();
		Cover = GameObject.FindGameObjectWithTag("EndCover");
		GlowCover = GameObject.FindGameObjectWithTag("EndCover_Vin");
	}

	/// <summary>
	/// Puts each widget at the collapsed size its Show tween grows it from. The score label starts
	/// at zero scale and the panel starts disabled until Show turns it on.
	/// </summary>
	void Start () {
		MainTrans.transform.localPosition = Vector3.zero;
		TeamBar.transform.localScale = new Vector3(28f, 66f, 0f);
		TeamBar_ScoreBox.transform.localScale = new Vector3(3f, 44f, 0f);
		TitleBox_Bar.transform.localScale = new Vector3(500f, 32f, 0f);
		TitleBox_Inner.transform.localScale = new Vector3(280f, 29f, 0f);
		Car_Team1.transform.localScale = new Vector3(350f, 350f, 0f);
		// The negative x scale mirrors the second car horizontally. Its tween keeps x negative so
		// it stays mirrored.
		Car_Team2.transform.localScale = new Vector3(-350f, 350f, 0f);
		DropBox_Back.transform.localScale = new Vector3(660f, 10f, 0f);
		DropBox_Inner.transform.localScale = new Vector3(625f, 10f, 0f);
		Lable_Score.transform.localScale = Vector3.zero;
		TeamBar_Flare.GetComponent<UIColorAnimator>().color = Color.black;
		Panel.GetComponent<UIPanel>().enabled = false;
	}

	/// <summary>
	/// Every step is inserted at an absolute time into one Sequence, so the order of the Insert
	/// calls matters only where a step reads sequence.duration.
	/// </summary>
	public void Show(){
		Panel.GetComponent<UIPanel>().enabled = true;

		float delay = 2f;
		Sequence sequence = new Sequence();

		// fade out the scene
		sequence.Insert(0f, HOTween.To(GlowCover.GetComponent<UIColorAnimator>(), 1.5f,
			new TweenParms().Prop("color", new Color(0.2f, 0.2f, 0.2f, 1f)).Ease(EaseType.EaseInExpo)));
		// sequence.duration is the end of the latest tween so far, so this starts at 1.5 when the
		// glow fade ends. It runs to 3.5, and DisableCam fires once the cover is fully black.
		sequence.Insert(sequence.duration, HOTween.To(Cover.GetComponent<UIColorAnimator>(), 2f,
			new TweenParms().Prop("color", Color.black).Ease(EaseType.Linear).OnComplete(DisableCam)));
		// Starts at 3.5 and runs to 6.0, fading the cover from black to white over the
		// now-disabled camera.
		sequence.Insert(sequence.duration, HOTween.To(Cover.GetComponent<UIColorAnimator>(), 2.5f,
			new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));

		// From here on, times are fixed offsets from 3 seconds, so the team bar widens at 3.7
		// while the cover is still fading.
		delay = 3f;

		// team bar
		sequence.Insert(0.5f + delay, HOTween.To(TeamBar.transform, 0.2f,
			new TweenParms().Prop("localScale", new Vector3(28f, 66f, 0f)).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.7f + delay, HOTween.To(TeamBar.transform, 0.5f,
			new TweenParms().Prop("localScale", new Vector3(700f, 66f, 0f)).Ease(EaseType.EaseInOutExpo)));
		// Runs alongside the widening from 3.5 to 3.7, tinting the bar white.
		sequence.Insert(0.5f + delay, HOTween.To(TeamBar.GetComponent<UIColorAnimator>(), 0.2f,
			new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));

		// flare
		sequence.Insert(0.7f + delay, HOTween.To(TeamBar_Flare.transform, 0.5f,
			new TweenParms().Prop("localPosition", new Vector3(-350f, 30f, 0f)).Ease(EaseType.EaseInOutExpo)));
		// The flare brightens to grey from 3.7 to 3.95, then the next tween dims it back to black
		// by 4.15, giving a short flash as it slides.
		sequence.Insert(0.7f + delay, HOTween.To(TeamBar_Flare.GetComponent<UIColorAnimator>(), 0.25f,
			new TweenParms().Prop("color", new Color(0.4f, 0.4f, 0.4f)).Ease(EaseType.Linear)));
		sequence.Insert(0.95f + delay, HOTween.To(TeamBar_Flare.GetComponent<UIColorAnimator>(), 0.2f,
			new TweenParms().Prop("color", Color.black).Ease(EaseType.Linear)));

		// score box
		sequence.Insert(0.7f + delay, HOTween.To(TeamBar_ScoreBox.transform, 0.5f,
			new TweenParms().Prop("localScale", new Vector3(190f, 44f, 0f)).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.7f + delay, HOTween.To(TeamBar_ScoreBox.GetComponent<UIColorAnimator>(), 0.1f,
			new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));

		// title box
		sequence.Insert(0.96f + delay, HOTween.To(TitleBox_Bar.transform, 0.5f,
			new TweenParms().Prop("localScale", new Vector3(500f, 110f, 0f)).Ease(EaseType.EaseInOutExpo)));
		// The colour tweens here last only 0.1 seconds, so the box turns white almost at once
		// while its scale takes half a second.
		sequence.Insert(0.96f + delay, HOTween.To(TitleBox_Bar.GetComponent<UIColorAnimator>(), 0.1f,
			new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.96f + delay, HOTween.To(TitleBox_Inner.transform, 0.5f,
			new TweenParms().Prop("localScale", new Vector3(280f, 100f, 0f)).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(0.96f + delay, HOTween.To(TitleBox_Inner.GetComponent<UIColorAnimator>(), 0.1f,
			new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));

		// tournament labels
		sequence.Insert(1.2f + delay, HOTween.To(Lable_Tournament_Name.GetComponent<UIColorAnimator>(), 0.7f,
			new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(1.3f + delay, HOTween.To(Lable_Tournament_Round.GetComponent<UIColorAnimator>(), 0.7f,
			new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));

		// Extra delay added to every team 2 step, so it appears a little after team 1.
		float offset = 0.1f;

		// cars
		sequence.Insert(1.1f + delay, HOTween.To(Car_Team1.transform, 2.5f,
			new TweenParms().Prop("localScale", new Vector3(200f, 200f, 0f)).Ease(EaseType.EaseOutExpo)));
		// The colour tween is shorter than the 2.5 second scale tween, so the car is fully white
		// while it is still shrinking to 200.
		sequence.Insert(1.1f + delay, HOTween.To(Car_Team1.GetComponent<UIColorAnimator>(), 1.5f,
			new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(1.3f + delay + offset, HOTween.To(Car_Team2.transform, 2.5f,
			new TweenParms().Prop("localScale", new Vector3(-200f, 200f, 0f)).Ease(EaseType.EaseOutExpo)));
		sequence.Insert(1.3f + delay + offset, HOTween.To(Car_Team2.GetComponent<UIColorAnimator>(), 1.5f,
			new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));

		// team labels and score
		sequence.Insert(1.2f + delay, HOTween.To(Lable_Team1.GetComponent<UIColorAnimator>(), 1.5f,
			new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(1.4f + delay + offset, HOTween.To(Lable_Team2.GetComponent<UIColorAnimator>(), 1.5f,
			new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		// The score turns white at 5.2 while still at zero scale. At 5.4 it pops to 28 with
		// EaseOutBack, which overshoots the target before settling.
		sequence.Insert(2.1f + delay + offset, HOTween.To(Lable_Score.GetComponent<UIColorAnimator>(), 0.1f,
			new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(2.3f + delay + offset, HOTween.To(Lable_Score.transform, 0.5f,
			new TweenParms().Prop("localScale", new Vector3(28f, 28f, 0f)).Ease(EaseType.EaseOutBack)));

		// move up and open the drop box
		sequence.Insert(3.5f + delay, HOTween.To(MainTrans.transform, 0.85f,
			new TweenParms().Prop("localPosition", new Vector3(0f, 220f, 0f)).Ease(EaseType.EaseInOutExpo)));
		// Starts 0.1 seconds after the content begins moving up to y 220, and opens the box from
		// 10 units tall.
		sequence.Insert(3.6f + delay, HOTween.To(DropBox_Back.transform, 0.85f,
			new TweenParms().Prop("localScale", new Vector3(660f, 460f, 0f)).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(3.6f + delay, HOTween.To(DropBox_Back.GetComponent<UIColorAnimator>(), 0.2f,
			new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(3.6f + delay, HOTween.To(DropBox_Inner.transform, 0.85f,
			new TweenParms().Prop("localScale", new Vector3(625f, 350f, 0f)).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(3.6f + delay, HOTween.To(DropBox_Inner.GetComponent<UIColorAnimator>(), 0.2f,
			new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));

		// cash
		sequence.Insert(4.5f + delay, HOTween.To(CashSprite_Off.GetComponent<UIColorAnimator>(), 0.4f,
			new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		sequence.Insert(4.5f + delay, HOTween.To(Lable_TotalCash.GetComponent<UIColorAnimator>(), 0.4f,
			new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
		// Brings the grid back to x 0 so the first medal is centred before the per-medal steps
		// start.
		sequence.Insert(4.9f + delay, HOTween.To(Grid.transform, 0.85f,
			new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo)));
		// Zeroes the counter at 8.55, just before the first medal step at 8.75.
		sequence.Insert(5.55f + delay, HOTween.To(this, 0.55f,
			new TweenParms().Prop("cashAmount", 0f).Ease(EaseType.EaseInOutExpo)));

		// scroll through the medals and count up the cash
		int index = 0;
		// Running total in whole units. Each medal step tweens cashAmount to the total up to and
		// including that medal.
		int totalCash = 0;
		UIGrid grid = Grid.GetComponent<UIGrid>();
		// Asks the grid to re-lay out its children. cellWidth is then used as the scroll step
		// between medals.
		grid.repositionNow = true;
		float cellWidth = grid.cellWidth;
		// Each child is one step 1.2 seconds after the previous one. For example, with medals
		// worth 100 and 50, step 0 at 8.75 keeps x at 0 and counts to 100. Step 1 at 9.95 moves x
		// to -cellWidth and counts to 150.
		foreach (Transform child in Grid.transform) {
			MatchEndMedal medal = child.GetComponent<MatchEndMedal>();
			totalCash += medal.Cash;
			sequence.Insert(5.75f + delay + index * 1.2f, HOTween.To(Grid.transform, 0.85f,
				new TweenParms().Prop("localPosition", new Vector3(-cellWidth * index, 0f, 0f)).Ease(EaseType.EaseInOutExpo)));
			sequence.Insert(5.75f + delay + index * 1.2f, HOTween.To(this, 0.55f,
				new TweenParms().Prop("cashAmount", totalCash).Ease(EaseType.EaseInOutExpo)));
			index++;
		}

		// Appended at the current end, so it starts only after the last medal step and every
		// earlier tween. StopRecord runs when it starts and enableDrag when it completes.
		sequence.Insert(sequence.duration, HOTween.To(this, 0.55f,
			new TweenParms().Prop("temp", 2).Ease(EaseType.EaseOutExpo).OnStart(StopRecord).OnComplete(enableDrag)));
		sequence.Play();
	}

	void StopRecord(){
	}

	/// <summary>
	/// Clears the culling mask so the camera renders no layers, then disables the camera itself.
	/// </summary>
	void DisableCam(){
		if (MainCamera) {
			MainCamera.cullingMask = 0;
		}
		MainCamera.enabled = false;
	}

	/// <summary>
	/// Called at the very end of the sequence, so the player can drag the medal panel and continue
	/// only after all animations have played.
	/// </summary>
	void enableDrag(){
		Panel.GetComponent<UIDraggablePanel>().enabled = true;
		_MatchGUIMgr.ShowContinue();
	}

	/// <summary>
	/// Runs every frame even when cashAmount has not changed. The value is floored, so 149.7 shows
	/// as "$ 149".
	/// </summary>
	void Update () {
		cashAmount_lable.text = "$ " + Mathf.FloorToInt(cashAmount).ToString();
	}
}
