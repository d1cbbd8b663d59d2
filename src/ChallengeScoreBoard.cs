/*
 * Drives the end-of-challenge results panel: it collapses and hides its widgets at load, fills
 * target and prize labels from the active Challenge, and then plays one timed HOTween sequence
 * that grows boxes, fades in medals and buttons, counts up the score and cash, and banks each
 * newly won medal. Awake and Start set the hidden starting state. Show or the ShowNow flag runs
 * ShowStandard, which also credits the cash bonus through CashMgr at once. Update then mirrors the
 * tweened float fields into their labels every frame. Hide and ReShow slide the whole panel out
 * and back through one shared sequence.
 */
using UnityEngine;
using Holoville.HOTween;

public class ChallengeScoreBoard : MonoBehaviour
{
    /// <summary>
    /// Setting this true, for example from the inspector, makes the next Update call Show once and
    /// reset the flag.
    /// </summary>
    public bool ShowNow;
    /// <summary>
    /// Read by ShowStandard when it builds the sequence; when true the new-best badge scales in,
    /// otherwise it stays at zero scale.
    /// </summary>
    public bool BestTimeImproved;
    public Transform NewBestTrans;
    public UILabel NewBestLabel;


    /// <summary>
    /// When true, Start leaves the per-medal cash and target labels untouched and fills only the
    /// gold cash label.
    /// </summary>
    public bool AIMatch;
    
    public CashMessage GoldCashMessage;
    public CashMessage SilverCashMessage;
    public CashMessage BronzeCashMessage;

    
    public GameObject TopBar;
    public GameObject TopBar_Bar;
    public GameObject TopBar_Lable;

    public GameObject Title;
    public GameObject Title_lable;
    public GameObject Title_Bar;

    public GameObject MatchTitle;
    public GameObject MatchResults;
    public GameObject MatchBox;
    public GameObject MatchBar;

    public GameObject YourTimes;
    public GameObject YourTimes_Lable;
    public GameObject YourTimes_Lable_Score;
    public UILabel YourTimes_Lable_Score_lable;
    /// <summary>
    /// Tweened by ShowStandard, by field name, from its current value up to the matching _final
    /// field; Update prints it every frame once shouldUpdate is set.
    /// </summary>
    public float YourTimes_Lable_Score_value;
    public float YourTimes_Lable_Score_value_final;

     
    public UILabel YourTimes_Lable_Best_lable;
    /// <summary>
    /// Tweened the same way as the score value, toward YourTimes_Lable_Best_value_final, and shown
    /// in the best label.
    /// </summary>
    public float YourTimes_Lable_Best_value;
    public float YourTimes_Lable_Best_value_final;


    public GameObject YourTimes_Best;
    public GameObject YourTimes_Best_Score;
    public GameObject YourTimes_Box;
    public GameObject YourTimes_Line;

    public GameObject Targets;
    public GameObject Targets_Gold_Medal;
    public GameObject Targets_Gold_TargetLable;
    public GameObject Targets_Gold_ValueTarget;
    public GameObject Targets_Gold_Pass;

    public GameObject Targets_Silver_Medal;
    public GameObject Targets_Silver_TargetLable;
    public GameObject Targets_Silver_ValueTarget;
    public GameObject Targets_Silver_Pass;

    public GameObject Targets_Bronze_Medal;
    public GameObject Targets_Bronze_TargetLable;
    public GameObject Targets_Bronze_ValueTarget;
    public GameObject Targets_Bronze_Pass;

    public GameObject Targets_Box;
    public GameObject Targets_Line_1;
    public GameObject Targets_Line_2;
    public GameObject Targets_Line_3;
    public GameObject Targets_Line_4;



    public GameObject YourMedals;
    public GameObject YourMedals_Gold;
    public GameObject YourMedals_Silver;
    public GameObject YourMedals_Bronze;

    public GameObject Glow_Best;
    public GameObject Glow_Gold;
    public GameObject Glow_Silver;
    public GameObject Glow_Bronze;

    public GameObject Buttons;
    public GameObject Buttons_Next;
    public GameObject Buttons_Next_BG;
    public GameObject Buttons_Next_Lable;
    public GameObject Buttons_Retry;
    public GameObject Buttons_Retry_BG;
    public GameObject Buttons_Retry_Lable;



    public GameObject CashBonus;
    public UILabel CashBonus_lable;
    /// <summary>
    /// Counted up to CashBonus_final by a tween that ShowStandard adds, then snapped to it in
    /// setCashFinal.
    /// </summary>
    public float CashBonus_value;
    /// <summary>
    /// Reset to zero in ShowStandard and summed from the cash prizes of the medals that were just
    /// passed.
    /// </summary>
    public float CashBonus_final;
    public GameObject CashLable;

    public GameObject Box;
    public GameObject bottemBar;
    public GameObject bottemBarLogo;


    public GameObject YourTimeBar;
    public GameObject YourBestBar;
    public GameObject Gold_Bar;
    public GameObject Silver_Bar;
    public GameObject Bronze_Bar;

    public GameObject CashButton;
    public GameObject ContinueButton;
    public GameObject RetryButton;
    public UILabel    ContinueButtonText;
    public UILabel    RetryButtonText;
    /// <summary>
    /// Set in Awake from the scene and replaced in Start by the MatchMgr challenge when one exists;
    /// ShowStandard reads its pass flags and prizes.
    /// </summary>
    private Challenge _challenge; 

    /// <summary>
    /// Only ShowStandard sets this true, so Update leaves the score labels alone until the panel
    /// has been shown.
    /// </summary>
    private bool shouldUpdate = false;
    private Camera MainCamera;


    /// <summary>
    /// Chooses the label format in Update: false prints two decimals, true uses the
    /// minutes:seconds:milliseconds form of floatToTime.
    /// </summary>
    public bool timeMode;
    /// <summary>
    /// Both colliders start disabled in Start and are enabled by enableButtons when the button text
    /// fade begins, so the buttons cannot be pressed while invisible.
    /// </summary>
    public BoxCollider boxCollider1;
    public BoxCollider boxCollider2;
    public GameObject Cover;
    public GameObject CoverVin;

    public GameObject BottemBar;




    /// <summary>
    /// Puts every animated widget into the collapsed state that ShowStandard later tweens from:
    /// bars flattened to zero height, medals at zero scale, boxes at their small starting size. It
    /// must run before ShowStandard, or the tweens start from whatever the scene holds.
    /// </summary>
    void Awake()
    {
        Cover = GameObject.FindGameObjectWithTag("EndCover");
        CoverVin = GameObject.FindGameObjectWithTag("EndCover_Vin");

        // A y scale of zero hides each bar; ShowStandard tweens them to Vector3.one.
        YourBestBar.transform.localScale = new Vector3(1, 0, 1);
        YourTimeBar.transform.localScale = new Vector3(1, 0, 1);
        Gold_Bar.transform.localScale = new Vector3(1, 0, 1);
        Silver_Bar.transform.localScale = new Vector3(1, 0, 1);
        Bronze_Bar.transform.localScale = new Vector3(1, 0, 1);
 

        
        // The first Append in ShowStandard tweens Box to this same scale, so the opening 0.4
        // seconds act as a hold before the box grows taller and then wider.
        Box.transform.localScale = new Vector3(66, 54, 0);



        TopBar_Bar.transform.localScale = new Vector3(69, 42, 0);
        YourTimes_Box.transform.localScale = new Vector3(492, 10, 0);
        Targets_Box.transform.localScale = new Vector3(492, 10, 0);


        Targets_Gold_Medal.transform.localScale = Vector3.zero;
        Targets_Silver_Medal.transform.localScale = Vector3.zero;
        Targets_Bronze_Medal.transform.localScale = Vector3.zero;


        // Fallback lookup; Start overwrites it when MatchMgr holds a challenge.
        _challenge = FindObjectOfType(typeof(Challenge)) as Challenge;
    }

    // Use this for initialization
    void Start()
    {
        // Hides the badge, the buttons' colliders and all three cash messages so that nothing
        // shows or reacts until the show sequence fades them in.
        NewBestTrans.localScale = Vector3.zero;

         boxCollider1.enabled = false;
         boxCollider2.enabled = false;

        GoldCashMessage.label.color = Color.clear;
        SilverCashMessage.label.color = Color.clear;
        BronzeCashMessage.label.color = Color.clear;

        GoldCashMessage.sprite.color = Color.clear;
        SilverCashMessage.sprite.color = Color.clear;
        BronzeCashMessage.sprite.color = Color.clear;

        // Kept so DisableCam can switch this camera off once the end covers have faded in.
        MainCamera = GameObject.FindGameObjectWithTag("MainCamera").camera;


        // Parks the title off to the side; ShowStandard slides it to x = 0.
        Title.transform.localPosition = new Vector3( 2000, 260, 0);


        // All label filling below needs a MatchMgr-tagged object and a non-null challenge; without
        // both, the target labels keep their scene text and the score label fields keep their
        // inspector values.
        GameObject matchMgr = GameObject.FindGameObjectWithTag("MatchMgr");
        if (matchMgr != null)
        {
            if (MatchMgr.instance._challenge != null)
            {

                _challenge = MatchMgr.instance._challenge;


                // Cash prizes show with a "$" prefix, for example a gold prize of 500 reads
                // "$500".
                if (!AIMatch)
                    Targets_Gold_ValueTarget.GetComponent<UILabel>().text = "$" + _challenge._CashPrizes.Gold.ToString();

                if (!AIMatch)
                    Targets_Silver_ValueTarget.GetComponent<UILabel>().text = "$" + _challenge._CashPrizes.Silver.ToString();

                if (!AIMatch)
                    Targets_Bronze_ValueTarget.GetComponent<UILabel>().text = "$" + _challenge._CashPrizes.Bronze.ToString();



                // The cash messages show an "x" prefix and store the prize as an int amount, which
                // their Bank call uses later.
                if (!AIMatch)
                {
                    GoldCashMessage.label.text = "x" + _challenge._CashPrizes.Gold.ToString();
                    SilverCashMessage.label.text = "x" + _challenge._CashPrizes.Silver.ToString();
                    BronzeCashMessage.label.text = "x" + _challenge._CashPrizes.Bronze.ToString();

                    GoldCashMessage.amount = (int)_challenge._CashPrizes.Gold;
                    SilverCashMessage.amount = (int)_challenge._CashPrizes.Silver;
                    BronzeCashMessage.amount = (int)_challenge._CashPrizes.Bronze;

                }

                // TIME, TIME_V2 and PRIZE modes set useTime to true, so targets print as times;
                // the other listed modes, and any mode not listed, keep it false and print the raw
                // number.
                bool useTime = false;
                switch (_challenge.getChallengeMode())
                {

                    case MatchMgr.CHALLENGE_MODE_CASH:
                        {
                            useTime = false;
                            break;
                        }
                    case MatchMgr.CHALLENGE_MODE_TIME:
                        {
                            useTime = true;
                            break;
                        }
                    case MatchMgr.CHALLENGE_MODE_OTHER:
                        {
                            useTime = false;
                            break;
                        }
                    case MatchMgr.CHALLENGE_MODE_SCORE:
                        {
                            useTime = false;
                            break;
                        }
                    case MatchMgr.CHALLENGE_MODE_VEHICLES:
                        {
                            useTime = false;
                            break;
                        }
                    case MatchMgr.CHALLENGE_MODE_TIME_V2:
                        {
                            useTime = true;
                            break;
                        }
                    case MatchMgr.CHALLENGE_MODE_PRIZE:
                        {
                            useTime = true;
                            break;
                        }


                }

                if (!useTime)
                {

                    Debug.LogError("CHALLENGE TIMES 1");
                    if (!AIMatch)
                        Targets_Gold_TargetLable.GetComponent<UILabel>().text = _challenge._PrizeTargets.Gold.ToString();

                    if (!AIMatch)
                        Targets_Silver_TargetLable.GetComponent<UILabel>().text = _challenge._PrizeTargets.Silver.ToString();

                    if (!AIMatch)
                        Targets_Bronze_TargetLable.GetComponent<UILabel>().text = _challenge._PrizeTargets.Bronze.ToString();

                }
                else
                {
                    Debug.LogError("CHALLENGE TIMES 2");
                    // For example a gold target of 75.5 prints as "01:15:500".
                    if (!AIMatch)
                        Targets_Gold_TargetLable.GetComponent<UILabel>().text = floatToTime(_challenge._PrizeTargets.Gold);

                    if (!AIMatch)
                        Targets_Silver_TargetLable.GetComponent<UILabel>().text = floatToTime(_challenge._PrizeTargets.Silver);

                    if (!AIMatch)
                        Targets_Bronze_TargetLable.GetComponent<UILabel>().text = floatToTime(_challenge._PrizeTargets.Bronze);
                }

                // In AI matches only the gold cash label is filled; the silver and bronze labels
                // keep their scene text.
                if (AIMatch)
                    Targets_Gold_ValueTarget.GetComponent<UILabel>().text = "$" + _challenge._CashPrizes.Gold.ToString();



                // Zero alpha hides the glows and buttons; ShowStandard fades each one to white.
                Glow_Best.GetComponent<UISprite>().color = new Color(0, 0, 0, 0);
                Glow_Gold.GetComponent<UISprite>().color = new Color(0, 0, 0, 0);
                Glow_Silver.GetComponent<UISprite>().color = new Color(0, 0, 0, 0);
                Glow_Bronze.GetComponent<UISprite>().color = new Color(0, 0, 0, 0);

                RetryButton.GetComponent<UISprite>().color = Color.clear;
                ContinueButton.GetComponent<UISprite>().color = Color.clear;
                RetryButtonText.color = Color.clear;
                ContinueButtonText.color = Color.clear;

                // These labels are cached here and written every frame by Update after the panel
                // is shown.
                YourTimes_Lable_Score_lable = YourTimes_Lable_Score.GetComponent<UILabel>();
                YourTimes_Lable_Best_lable = YourTimes_Best_Score.GetComponent<UILabel>();

            }
        }
	}
    void postTime()
    {
    }
    // Update is called once per frame
    void Update()
    {
        // The flag is cleared before Show runs, so a single set triggers exactly one sequence.
        if (ShowNow)
        {
            ShowNow = false;
            Show();
        }

        if (shouldUpdate)
        {
            // Rewrites both labels from the tweened floats on every frame, so the count-up appears
            // without touching the labels inside the tweens.
            if (!timeMode)
            {
                YourTimes_Lable_Score_lable.text = string.Format("{0:F2}", YourTimes_Lable_Score_value);
                YourTimes_Lable_Best_lable.text = string.Format("{0:F2}", YourTimes_Lable_Best_value);
            }
            else
            {
                YourTimes_Lable_Score_lable.text = floatToTime(YourTimes_Lable_Score_value);
                YourTimes_Lable_Best_lable.text = floatToTime(YourTimes_Lable_Best_value);
            }
        }
  
    }
    /// <summary>
    /// Formats seconds as zero-padded minutes, seconds and milliseconds. Negative input returns all
    /// zeros. Example: 75.5 gives minutes = floor(75.5 / 60) = 1, seconds = floor(75.5 - 60) = 15,
    /// milliseconds = floor(15.5 * 1000 - 15000) = 500, so the result is "01:15:500". Minutes of
    /// 100 or more print with three or more digits.
    /// </summary>
    string floatToTime(float time)
    {
        if (time < 0)
            return "00:00:000";

        // The constant is 1/60, so this is whole minutes.
        int minutes = Mathf.FloorToInt(time * 0.01666666666666666666666666666667f);
        int seconds = Mathf.FloorToInt((time - ((float)minutes)*60f));
        // The remainder after whole seconds, scaled to milliseconds and floored, always lands in 0
        // to 999 for non-negative input.
        int mseconds = Mathf.FloorToInt((time - (minutes * 60.0f)) * 1000f - seconds * 1000);

        string minString = "00";
        if (minutes < 10)
        {
            minString = "0" + minutes.ToString();
        }
        else
        {
            minString = minutes.ToString();
        }

        string secondsString = "";
        if (seconds < 10)
        {
            secondsString = "0" + seconds.ToString();
        }
        else
        {
            secondsString = seconds.ToString();
        }

        string mSecondsString = "";
        // Pads to three digits: 7 becomes "007" and 45 becomes "045".
        if (mseconds < 100)
        {
            if (mseconds < 10)
            {
                mSecondsString = "00" + mseconds.ToString();
            }
            else
            {
                mSecondsString = "0" + mseconds.ToString();

            }

        }
        else
        {
            mSecondsString = mseconds.ToString();
        }
        return (minString + ":" + secondsString + ":" + mSecondsString);

    }
    
    /// <summary>
    /// Called from OnComplete of the matching glow tween in ShowStandard, so each medal banks once
    /// its glow has fully faded in.
    /// </summary>
    private void BankGold()
    {
        GoldCashMessage.Bank(1);
    }
    private void BankSilver()
    {
        SilverCashMessage.Bank(1);
    }
    private void BankBronze()
    {
        BronzeCashMessage.Bank(1);
    }
    /// <summary>
    /// Shared by Hide and ReShow. Each one kills the sequence still running before it starts its
    /// own, so two position tweens never fight over the same transform.
    /// </summary>
    private Sequence hideSequence;
    /// <summary>
    /// Does nothing when the stored "H2HMode" integer equals 1; otherwise it plays the standard
    /// results sequence.
    /// </summary>
    public void Show()
    { 
        if (DData.GetInt("H2HMode") == 1)
                 return;
         
            ShowStandard();
    }
    /// <summary>
    /// Builds and plays one HOTween sequence with every step at a fixed offset in seconds. The
    /// panel steps use extraTime = 0.4. The medal steps use extraTime = 0.6 plus
    /// increaseBetweenBanks, which grows by bankSpeed (0.5) for each medal that was just passed or
    /// failed, so those reveals play one after another. A medal already passed earlier only fades
    /// in its pass icon, at 1.6 + 0.6 + the current offset, and does not add to the offset. The
    /// cash bonus is credited to CashMgr right away, while the counter only animates toward it.
    /// </summary>
    public void ShowStandard()
    {
        // Lets Update start mirroring the tweened score values into their labels.
        shouldUpdate = true;
        float extraTime = 0.4f;
        
        
        Sequence sequence = new Sequence(new SequenceParms());
 
 

        sequence.Append(HOTween.To(Box.transform, 0.4f, new TweenParms().Prop("localScale", new Vector3(66, 54, 0)).Ease(EaseType.Linear)));
        sequence.Append(HOTween.To(Box.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(66, 470, 0)).Ease(EaseType.Linear)));
        sequence.Append(HOTween.To(Box.transform, 0.6f, new TweenParms().Prop("localScale", new Vector3(500, 470, 0)).Ease(EaseType.Linear)));
        sequence.Insert(0.3f, HOTween.To(Box.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.gray).Ease(EaseType.Linear)));
        

        sequence.Insert(0.2f, HOTween.To(Title.transform, 0.6f, new TweenParms().Prop("localPosition", new Vector3(0, 260, 0)).Ease(EaseType.EaseInOutExpo)));
 
        if (BestTimeImproved)
        {
            NewBestTrans.localScale = Vector3.zero;
            NewBestLabel.color = Color.white;
            // The badge pops in at 2.5 seconds, at the same time as the score count-up.
            sequence.Insert(2.1f + extraTime, HOTween.To(NewBestTrans, 0.6f, new TweenParms().Prop("localScale", new Vector3(33.5f, 33.5f, 0)).Ease(EaseType.EaseOutQuint)));
        }
        else
        {
            NewBestTrans.localScale = Vector3.zero;
        }



        sequence.Insert(0.0f, HOTween.To(Title_lable.GetComponent<UIColorAnimator>(), 0.1f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));

        sequence.Insert(1f + extraTime, HOTween.To(YourTimes_Box.transform, 0.7f, new TweenParms().Prop("localScale", new Vector3(492, 132, 0)).Ease(EaseType.Linear)));
        sequence.Insert(1f + extraTime, HOTween.To(YourTimes_Box.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));

        sequence.Insert(1.3f + extraTime, HOTween.To(YourTimeBar.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.Linear)));

        sequence.Insert(1.3f + extraTime, HOTween.To(YourTimes_Lable.GetComponent<UIColorAnimator>(), 0.8f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
        sequence.Insert(1.5f + extraTime, HOTween.To(YourTimes_Lable_Score.GetComponent<UIColorAnimator>(), 0.8f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
        
        sequence.Insert(1.4f + extraTime, HOTween.To(YourBestBar.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.Linear)));
        sequence.Insert(1.4f + extraTime, HOTween.To(YourTimes_Best.GetComponent<UIColorAnimator>(), 0.8f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
        sequence.Insert(1.6f + extraTime, HOTween.To(YourTimes_Best_Score.GetComponent<UIColorAnimator>(), 0.8f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
        

        sequence.Insert(1f + extraTime, HOTween.To(Targets_Box.transform, 0.9f, new TweenParms().Prop("localScale", new Vector3(492, 210, 0)).Ease(EaseType.Linear)));
        sequence.Insert(1f + extraTime, HOTween.To(Targets_Box.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
        
        
        sequence.Insert(1.4f + extraTime, HOTween.To(Targets_Gold_Medal.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(51f, 51f, 1)).Ease(EaseType.EaseInOutQuint)));
        sequence.Insert(1.4f + extraTime, HOTween.To(Targets_Gold_Medal.GetComponent<UIColorAnimator>(), 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
        sequence.Insert(1.4f + extraTime, HOTween.To(Gold_Bar.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.Linear)));
   
        sequence.Insert(1.5f + extraTime, HOTween.To(Targets_Silver_Medal.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(51f, 51f, 1)).Ease(EaseType.EaseInOutQuint)));
        sequence.Insert(1.5f + extraTime, HOTween.To(Targets_Silver_Medal.GetComponent<UIColorAnimator>(), 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
        sequence.Insert(1.5f + extraTime, HOTween.To(Silver_Bar.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.Linear)));
   
        sequence.Insert(1.6f + extraTime, HOTween.To(Targets_Bronze_Medal.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(51f, 51f, 1)).Ease(EaseType.EaseInOutQuint)));
        sequence.Insert(1.6f + extraTime, HOTween.To(Targets_Bronze_Medal.GetComponent<UIColorAnimator>(), 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
        sequence.Insert(1.6f + extraTime, HOTween.To(Bronze_Bar.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.Linear)));

        sequence.Insert(1.5f + extraTime, HOTween.To(Targets_Gold_TargetLable.GetComponent<UIColorAnimator>(), 0.7f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
        sequence.Insert(1.7f + extraTime, HOTween.To(Targets_Silver_TargetLable.GetComponent<UIColorAnimator>(), 0.7f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
        sequence.Insert(1.9f + extraTime, HOTween.To(Targets_Bronze_TargetLable.GetComponent<UIColorAnimator>(), 0.7f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
 
  

  

        sequence.Insert(2f + extraTime, HOTween.To(ContinueButton.GetComponent<UISprite>(), 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
        sequence.Insert(2f + extraTime, HOTween.To(RetryButton.GetComponent<UISprite>(), 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));

        // enableButtons runs when this tween starts, at 2.4 seconds, so the button colliders turn
        // on as the buttons begin to appear.
        sequence.Insert(2f + extraTime, HOTween.To(ContinueButtonText, 0.4f, new TweenParms().Prop("color", Color.black).Ease(EaseType.Linear).OnStart(enableButtons)));
        sequence.Insert(2f + extraTime, HOTween.To(RetryButtonText, 0.4f, new TweenParms().Prop("color", Color.black).Ease(EaseType.Linear)));




        // HOTween finds these properties by string name, so renaming the fields breaks the
        // count-up. The OnComplete callbacks snap each value to its exact target.
        sequence.Insert(2.5f + extraTime, HOTween.To(this, 0.7f, new TweenParms().Prop("YourTimes_Lable_Score_value", YourTimes_Lable_Score_value_final).Ease(EaseType.Linear).OnComplete(setYourScoreFinal)));
        sequence.Insert(2.5f + extraTime, HOTween.To(this, 0.7f, new TweenParms().Prop("YourTimes_Lable_Best_value", YourTimes_Lable_Best_value_final).Ease(EaseType.Linear).OnComplete(setYourBestFinal)));



        // Reset on every show so that showing the panel again does not add the bonus twice.
        CashBonus_final = 0;

        // From here on, extraTime is the base offset for the medal and cash steps, not the panel
        // steps.
        extraTime = 0.6f;   
        float increaseBetweenBanks = 0.0f ;
        float bankSpeed = 0.5f;


        // Bronze, then silver, then gold are handled in order, which sets the reveal order.
        // Example: bronze just passed goes in at 3.6 seconds, silver passed earlier fades in its
        // icon at 1.6 + 0.6 + 0.5 = 2.7, and gold failed shows its cross and message at 3.6 + 0.5
        // = 4.1.
        if (_challenge.justPassedBronze)
        {

            CashBonus_final += _challenge._CashPrizes.Bronze;


            sequence.Insert(3f + extraTime +increaseBetweenBanks, HOTween.To(Targets_Bronze_Pass.GetComponent<UIColorAnimator>(), 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
            sequence.Insert(3f + extraTime + increaseBetweenBanks, HOTween.To(BronzeCashMessage.label, 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
            sequence.Insert(3f + extraTime + increaseBetweenBanks, HOTween.To(BronzeCashMessage.sprite, 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
            sequence.Insert(3f + extraTime + increaseBetweenBanks, HOTween.To(Glow_Bronze.GetComponent<UISprite>(), 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear).OnComplete(BankBronze)));
            increaseBetweenBanks += bankSpeed;
        }
        else {
            if (_challenge.passedBronze)
            {
                sequence.Insert(1.6f + extraTime + increaseBetweenBanks, HOTween.To(Targets_Bronze_Pass.GetComponent<UIColorAnimator>(), 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
            
            }
            else
            {
                

                // A medal that has not been passed has its pass icon swapped to the "cross" sprite
                // and shows its cash message, but its glow stays hidden and it does not bank.
                Targets_Bronze_Pass.GetComponent<UISprite>().spriteName = "cross";
                sequence.Insert(3f + extraTime + increaseBetweenBanks, HOTween.To(BronzeCashMessage.label, 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
                sequence.Insert(3f + extraTime + increaseBetweenBanks, HOTween.To(BronzeCashMessage.sprite, 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
                
                increaseBetweenBanks += bankSpeed;
           }
        }

        if (_challenge.justPassedSilver)
        {
             
            CashBonus_final += _challenge._CashPrizes.Silver;
              
            sequence.Insert(3f + extraTime + increaseBetweenBanks,  HOTween.To(Targets_Silver_Pass.GetComponent<UIColorAnimator>(), 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
            sequence.Insert(3f + extraTime + increaseBetweenBanks, HOTween.To(SilverCashMessage.label, 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
            sequence.Insert(3f + extraTime + increaseBetweenBanks, HOTween.To(SilverCashMessage.sprite, 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
            sequence.Insert(3f + extraTime + increaseBetweenBanks, HOTween.To(Glow_Silver.GetComponent<UISprite>(), 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear).OnComplete(BankSilver)));
            
          
            increaseBetweenBanks += bankSpeed;
        }
        else
        {

            if (_challenge.passedSilver)
            {
                sequence.Insert(1.6f + extraTime + increaseBetweenBanks, HOTween.To(Targets_Silver_Pass.GetComponent<UIColorAnimator>(), 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
            
            }
            else
            {
                Targets_Silver_Pass.GetComponent<UISprite>().spriteName = "cross";
                sequence.Insert(3f + extraTime + increaseBetweenBanks, HOTween.To(SilverCashMessage.label, 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
                sequence.Insert(3f + extraTime + increaseBetweenBanks, HOTween.To(SilverCashMessage.sprite, 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
                
                increaseBetweenBanks += bankSpeed;
           }
        }

        if (_challenge.justPassedGold)
        {

            CashBonus_final += _challenge._CashPrizes.Gold;

            


            sequence.Insert(3f + extraTime + increaseBetweenBanks, HOTween.To(Targets_Gold_Pass.GetComponent<UIColorAnimator>(), 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
            sequence.Insert(3f + extraTime + increaseBetweenBanks, HOTween.To(GoldCashMessage.label, 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
            sequence.Insert(3f + extraTime + increaseBetweenBanks, HOTween.To(GoldCashMessage.sprite, 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
            sequence.Insert(3f + extraTime + increaseBetweenBanks, HOTween.To(Glow_Gold.GetComponent<UISprite>(), 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear).OnComplete(BankGold)));
            increaseBetweenBanks += bankSpeed;
        }
        else
        {
             

            if (_challenge.passedGold)
            {
                sequence.Insert(1.6f + extraTime + increaseBetweenBanks, HOTween.To(Targets_Gold_Pass.GetComponent<UIColorAnimator>(), 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
            }
            else
            {
                Targets_Gold_Pass.GetComponent<UISprite>().spriteName = "cross";
                sequence.Insert(3f + extraTime + increaseBetweenBanks, HOTween.To(GoldCashMessage.label, 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
                sequence.Insert(3f + extraTime + increaseBetweenBanks, HOTween.To(GoldCashMessage.sprite, 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
                increaseBetweenBanks += bankSpeed;
            }
        }
         

        // The bonus is multiplied by CashMgr.cashMultiplier() and truncated to an int. Example:
        // bronze 100 plus silver 250 with a multiplier of 2 adds 700. The on-screen counter below
        // counts to the unmultiplied 350.
        CashMgr.addCash((int)(CashBonus_final * CashMgr.cashMultiplier()), false);

        // Starts at 2.5 + 0.6 + the offset built up above; with two medals revealed that is 4.1
        // seconds, running 1.7 seconds.
        sequence.Insert(2.5f + extraTime + increaseBetweenBanks, HOTween.To(this, 1.7f, new TweenParms().Prop("CashBonus_value", CashBonus_final).Ease(EaseType.Linear).OnComplete(setCashFinal)));


        sequence.Insert(0.2f, HOTween.To(CoverVin.GetComponent<UISprite>(), 1f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInBack)));
        // When the cover finishes fading in, DisableCam switches off the main camera.
        sequence.Insert(0.2f, HOTween.To(Cover.GetComponent<UISprite>(), 1f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInBack).OnComplete(DisableCam)));
         
        sequence.Play();
   
     
    }
    public void ShowMatch()
    { 
    }

    /// <summary>
    /// Slides the panel 2000 units down and fades both covers to clear. It replaces any Hide or
    /// ReShow sequence still running.
    /// </summary>
    public void Hide()
    {
        if (hideSequence != null)
        {
            hideSequence.Kill();
        }
        hideSequence = new Sequence(new SequenceParms());

        hideSequence.Insert(0.005f, HOTween.To(transform, 0.6f, new TweenParms().Prop("localPosition", Vector3.down * 2000).Ease(EaseType.EaseOutExpo)));
         
        hideSequence.Insert(0.2f, HOTween.To(CoverVin.GetComponent<UISprite>(), 1f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInBack)));
        hideSequence.Insert(0.2f, HOTween.To(Cover.GetComponent<UISprite>(), 1f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInBack)));
         
        hideSequence.Play();

    }

    /// <summary>
    /// Reverses Hide: the panel slides back to the origin and the covers fade back to white.
    /// </summary>
    public void ReShow()
    {
        if (hideSequence != null)
        {
            hideSequence.Kill();
        }
        hideSequence = new Sequence(new SequenceParms());

        hideSequence.Insert(0.005f, HOTween.To(transform, 0.6f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo)));

        hideSequence.Insert(0.2f, HOTween.To(CoverVin.GetComponent<UISprite>(), 1f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInBack)));
        hideSequence.Insert(0.2f, HOTween.To(Cover.GetComponent<UISprite>(), 1f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInBack)));
 

        hideSequence.Play();
    }

    /// <summary>
    /// The OnComplete callbacks set the exact final values, so the labels end on the target even if
    /// the tween's last step stops short of it.
    /// </summary>
    void setYourScoreFinal()
    {
        YourTimes_Lable_Score_value = YourTimes_Lable_Score_value_final;
    }
    void setYourBestFinal()
    {
        YourTimes_Lable_Best_value = YourTimes_Lable_Best_value_final;
    }
    /// <summary>
    /// Hooked to OnStart of the continue text tween in ShowStandard.
    /// </summary>
    void enableButtons()
    {
        boxCollider1.enabled = true;
        boxCollider2.enabled = true;
    }
    /// <summary>
    /// Asks MatchGUIMgr's cash button to refresh its total, then snaps the counter to the final
    /// bonus.
    /// </summary>
    void setCashFinal()
    {
        MatchGUIMgr.instance.cashButton.ChangeTotalCash(true, true, false, false, 0);
        
        CashBonus_value = CashBonus_final;
    }
    /// <summary>
    /// Recursively sets the active state of every descendant of obj, deepest first, but leaves obj
    /// itself as it is.
    /// </summary>
    private void OnOff(GameObject obj, bool active)
    {
        foreach (Transform trans in obj.transform)
        {
            OnOff(trans.gameObject, active);
            trans.gameObject.SetActive(active);
        }
    }
    /// <summary>
    /// The Unity boolean check skips this when no main camera was found in Start.
    /// </summary>
    void DisableCam()
    {
        if (MainCamera)
        {
            MainCamera.enabled = false;
        }
        
    }


}
