/*
 * Runs a touch-control options panel where the player picks wheel, slider or button steering and
 * toggles guides and fixed or free mode. Awake builds one reusable HOTween sequence; Show plays it
 * forward and Done plays it backward, while _state moves from Closed to Moving to Open and back.
 * Start waits for InputMgr.instance, reads its single-player and multiplayer input components and
 * highlights the stored mode. H2HMode decides which of the two components the selection handlers
 * write to, and player2 picks the P1 or P2 setting. Each change ends with that component's SAVE.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
public class ControlOptionsIOS : MonoBehaviour
{
    /// <summary>
    /// Moving covers both opening and closing; Done acts only from Open.
    /// </summary>
    public enum state { Closed, Moving, Open }

    public static ControlOptionsIOS instance;

    public UILabel label;
    
    /// <summary>
    /// When true, selections write WheelMode_P1 or WheelMode_P2 on the multiplayer input; when
    /// false, they write the single-player steering flags.
    /// </summary>
    public bool H2HMode;

    public bool player2;

    public state _state = state.Closed;

    public GameObject WheelButtonGO;
    public GameObject SliderButtonGO;
    public GameObject ButtonsButtonGO;
    

    public MenuButton WheelMenuButton;
    public MenuButton SliderMenuButton;
    public MenuButton ButtonsMenuButton;

    public UILabel WheelSelectedLabel;
    public UILabel SliderSelectedLabel;
    public UILabel ButtonsSelectedLabel;

    /// <summary>
    /// GuidesOn mirrors the opposite of the single-player GuideOff flag after each GuidesToggle.
    /// </summary>
    public bool GuidesOn = true;
    public bool Fixed = true;

    public MenuButton GuidesMenuButton;
    public MenuButton FixedMenuButton;
    public MenuButton EditMenuButton;
    public MenuButton DoneMenuButton;

    public UILabel GuidesLabel;
    public UILabel FixedLabel;


    public Transform MainBG;
    public Transform SecondBG;
    public UISprite SecondBG_Sprite;

    public UIPanel MainPanel;
    public Transform TitleHook;


    public UIPanel lowerTabPanel;
    public Transform ButtonsTrans;
    public Transform LowerTabTrans;

    /// <summary>
    /// Built once with AutoKill off, so it survives completion and can be played forward by Show
    /// and backward by Done any number of times.
    /// </summary>
    Sequence OpenSequence;
    Transform thisTransform;

    /// <summary>
    /// Taken from InputMgr.instance in Start and null until then, so handlers that dereference
    /// these need Start to have run.
    /// </summary>
    InputTouchSinglePlayer _InputTouchSinglePlayer;

    InputTouchMultiplayer _InputTouchMultiPlayer;



    public GameObject blocker;
    void OnDestory()
    {
        instance = null;
    }

    // Use this for initialization
    void Awake()
    {
        instance = this;


        thisTransform = transform;

        // Lays out the closed state: the title and main strip sit low, the second strip has zero
        // height and no colour, the lower tab sits below, both panels have alpha 0 and the blocker
        // is off. The sequence below animates from these values.
        TitleHook.localPosition = Vector3.zero + Vector3.back * 31;
        MainBG.localPosition = Vector3.up * 27 + Vector3.back * 16;
        MainBG.localScale = new Vector3(3000, 57, 1);

        blocker.SetActive(false);

        transform.localPosition = Vector3.zero;

        SecondBG.localPosition = new Vector3(0, -20, 16);
        SecondBG.localScale = new Vector3(3000, 0, 1);

        LowerTabTrans.localPosition = new Vector3(0, -100, 60);

        MainPanel.alpha = 0;

        lowerTabPanel.alpha = 0;
        SecondBG_Sprite.color = Color.clear;
        // Timeline: the main panel fades in from 0.05 to 0.5 s. At 0.5 s the title, main strip and
        // second strip move and grow over 0.75 s, while the second strip turns opaque in 0.3 s.
        // The lower tab shows at 1.15 s, and the tab and buttons slide in from 1.2 s, ending about
        // 1.95 s after Show.
        SequenceParms SP = new SequenceParms().AutoKill(false);

        OpenSequence = new Sequence(SP);

        OpenSequence.Insert(0.05f, HOTween.To(MainPanel, 0.45f, new TweenParms().Prop("alpha", 1f).Ease(EaseType.Linear)));

        OpenSequence.Insert(0.5f, HOTween.To(TitleHook, 0.75f, new TweenParms().Prop("localPosition", new Vector3(0, 195, 0)).Ease(EaseType.EaseInOutExpo)));

        OpenSequence.Insert(0.5f, HOTween.To(MainBG, 0.75f, new TweenParms().Prop("localPosition", new Vector3(0, 222, 16)).Ease(EaseType.EaseInOutExpo)));
        // The blocker goes on when this scale tween starts and off when backward play rewinds it
        // to its start.
        OpenSequence.Insert(0.5f, HOTween.To(MainBG, 0.75f, new TweenParms().Prop("localScale", new Vector3(3000, 410, 1)).Ease(EaseType.EaseInOutExpo).OnStart(turnOnBlocker).OnRewinded(turnOffBlocker)));



        OpenSequence.Insert(0.5f, HOTween.To(SecondBG_Sprite, 0.3f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));

        OpenSequence.Insert(0.5f, HOTween.To(SecondBG, 0.75f, new TweenParms().Prop("localPosition", new Vector3(0, 175, 16)).Ease(EaseType.EaseInOutExpo)));
        OpenSequence.Insert(0.5f, HOTween.To(SecondBG, 0.75f, new TweenParms().Prop("localScale", new Vector3(3000, 327, 1)).Ease(EaseType.EaseInOutExpo)));



        OpenSequence.Insert(1.15f, HOTween.To(lowerTabPanel, 0.05f, new TweenParms().Prop("alpha", 1f).Ease(EaseType.Linear)));

        OpenSequence.Insert(1.2f, HOTween.To(LowerTabTrans, 0.75f, new TweenParms().Prop("localPosition", new Vector3(0, -180, 60)).Ease(EaseType.EaseOutExpo)));
       
        // SetOpen fires only when this last tween finishes, so _state stays Moving for the whole
        // opening.
        OpenSequence.Insert(1.2f, HOTween.To(ButtonsTrans, 0.75f, new TweenParms().Prop("localPosition", Vector3.up*10).Ease(EaseType.EaseOutExpo).OnComplete(SetOpen)));


    }


    /// <summary>
    /// Waiting to the end of the first frame lets other objects' Start methods run first. The
    /// single-player choice comes half a second later, by priority: wheel if WheelSteering is set,
    /// else slider if RelativeSteering is set, else buttons. When the multiplayer input exists, its
    /// branch runs afterward and its highlight replaces any single-player one.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();

        if (InputMgr.instance != null)
        {
            _InputTouchSinglePlayer = InputMgr.instance._InputTouchSinglePlayer;

            _InputTouchMultiPlayer = InputMgr.instance._InputTouchMultiplayer;

            if (_InputTouchSinglePlayer != null)
            {
                yield return new WaitForSeconds(0.5f);
                if (_InputTouchSinglePlayer.WheelSteering)
                {
                    WheelSelect();

                }
                else if (_InputTouchSinglePlayer.RelativeSteering)
                {
                    SliderSelect();
                }
                else
                {
                    ButtonsSelect();
                }
            }

            if (_InputTouchMultiPlayer != null)
            {
                // Slider steering and the fixed option are hidden in multiplayer. repositionNow
                // makes each parent UITable lay out its remaining buttons again.
                SliderButtonGO.SetActive(false);
                UITable t = SliderButtonGO.transform.parent.GetComponent<UITable>();
                t.repositionNow = true;
                t.enabled = true;


                FixedMenuButton.gameObject.SetActive(false);
                UITable t2 = FixedMenuButton.transform.parent.GetComponent<UITable>();
                t2.repositionNow = true;
                t2.enabled = true;


                if (!player2)
                {
                    if (_InputTouchMultiPlayer.WheelMode_P1)
                    {
                        WheelSelect();
                    }
                    else
                    {
                        ButtonsSelect();
                    }
                }
                else
                {
                    if (_InputTouchMultiPlayer.WheelMode_P2)
                    {
                        WheelSelect();
                    }
                    else
                    {
                        ButtonsSelect();
                    }
                }

            }
        }
    }



    void turnOnBlocker()
    {
        blocker.SetActive(true);
    }

    void turnOffBlocker()
    {
        blocker.SetActive(false);
    }


    /// <summary>
    /// Plays the shared sequence forward from its current position; SetOpen ends the Moving state
    /// when it completes.
    /// </summary>
    public void Show()
    {
        _state = state.Moving;
        OpenSequence.PlayForward();
    }

    void SetOpen()
    {
        _state = state.Open;
    }

    void SetClosed()
    {
        print("SetClosed");
        _state = state.Closed;
    }


    Sequence sequence;

    /// <summary>
    /// Kills any running highlight so two fades never drive the labels at once, then fades the
    /// wheel label to white and the other two to clear over 0.2 s. In single-player it turns
    /// relative steering off, enables all four option buttons, saves, and sets the labels from
    /// WheelLocked and GuideOff. In H2H it sets the current player's wheel mode and saves without
    /// changing the labels.
    /// </summary>
    void WheelSelect()
    {
        print("WheelSelect");

        if (sequence != null)
        {
            sequence.Kill();
        }

        sequence = new Sequence(new SequenceParms().AutoKill(true));
        sequence.Insert(0, HOTween.To(WheelSelectedLabel, 0.2f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
        sequence.Insert(0, HOTween.To(SliderSelectedLabel, 0.2f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear)));
        sequence.Insert(0, HOTween.To(ButtonsSelectedLabel, 0.2f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear)));


        sequence.Play();
        

        if (!H2HMode)
        {
            // Unity's bool conversion of a component is false when it is null or destroyed, so
            // this branch is skipped when there is no single-player input.
            if (_InputTouchSinglePlayer)
            {
                _InputTouchSinglePlayer.WheelSteering = true;
                _InputTouchSinglePlayer.RelativeSteering = false;
                GuidesMenuButton.ReEnable();
                
                FixedMenuButton.ReEnable();
                EditMenuButton.ReEnable();
                DoneMenuButton.ReEnable();
                _InputTouchSinglePlayer.SAVE();

                if (InputMgr.instance._InputTouchSinglePlayer.WheelLocked)
                {
                    FixedLabel.text = "FIXED";
                }
                else
                {
                    FixedLabel.text = "FREE";
                }

                if (_InputTouchSinglePlayer.GuideOff)
                {
                    GuidesLabel.text = "GUIDES OFF";
                }
                else
                {
                    GuidesLabel.text = "GUIDES ON";
                }



            }
        }
        else
        {
            if (!player2)
            {
                _InputTouchMultiPlayer.WheelMode_P1 = true;
            }
            else
            {
                _InputTouchMultiPlayer.WheelMode_P2 = true;
            }
            GuidesMenuButton.ReEnable();
         
            FixedMenuButton.ReEnable();
            EditMenuButton.ReEnable();
            DoneMenuButton.ReEnable();
            _InputTouchMultiPlayer.SAVE();

        }
    }

    /// <summary>
    /// Acts only outside H2H mode. Guides are disabled and the label reads GUIDES OFF, but the
    /// GuideOff flag itself is left unchanged; the fixed label follows SliderLocked.
    /// </summary>
    void SliderSelect()
    { 
        print("SliderSelect");

        if (!H2HMode)
        {
            if (sequence != null)
            {
                sequence.Kill();
            }

            sequence = new Sequence(new SequenceParms().AutoKill(true));
            sequence.Insert(0, HOTween.To(WheelSelectedLabel, 0.2f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear)));
            sequence.Insert(0, HOTween.To(SliderSelectedLabel, 0.2f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
            sequence.Insert(0, HOTween.To(ButtonsSelectedLabel, 0.2f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear)));
            sequence.Play();

            _InputTouchSinglePlayer.WheelSteering = false;
            _InputTouchSinglePlayer.RelativeSteering = true;

            GuidesMenuButton.Disable();
            
            FixedMenuButton.ReEnable();

            if (InputMgr.instance._InputTouchSinglePlayer.SliderLocked)
            {
                FixedLabel.text = "FIXED";
            }
            else
            {
                FixedLabel.text = "FREE";
            }

            EditMenuButton.ReEnable();
            DoneMenuButton.ReEnable();
            _InputTouchSinglePlayer.SAVE();
            GuidesLabel.text = "GUIDES OFF";

            if (InputMgr.instance._InputTouchSinglePlayer.SliderLocked)
            {
                FixedLabel.text = "FIXED";
            }
            else
            {
                FixedLabel.text = "FREE";
            }
        }
    }

    /// <summary>
    /// Buttons mode is stored as both single-player steering flags being false, which is the
    /// fallback Start reads. Guides and fixed are disabled, and only edit and done stay enabled.
    /// </summary>
    void ButtonsSelect()
    {
        print("ButtonsSelect");

        if (sequence != null)
        {
            sequence.Kill();
        }

        sequence = new Sequence(new SequenceParms().AutoKill(true));
        sequence.Insert(0, HOTween.To(WheelSelectedLabel, 0.2f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear)));
        sequence.Insert(0, HOTween.To(SliderSelectedLabel, 0.2f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear)));
        sequence.Insert(0, HOTween.To(ButtonsSelectedLabel, 0.2f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
        sequence.Play();

        GuidesLabel.text = "GUIDES OFF";

        GuidesMenuButton.Disable();
       
        FixedMenuButton.Disable();
        EditMenuButton.ReEnable();
        DoneMenuButton.ReEnable();


        if (!H2HMode)
        {
            _InputTouchSinglePlayer.WheelSteering = false;
            _InputTouchSinglePlayer.RelativeSteering = false;
            _InputTouchSinglePlayer.SAVE();
        }
        else
        {
            if (!player2)
            {
                _InputTouchMultiPlayer.WheelMode_P1 = false;
            }
            else
            {
                _InputTouchMultiPlayer.WheelMode_P2 = false;
            }
            _InputTouchMultiPlayer.SAVE();
        }
    }


    /// <summary>
    /// Ignored unless the panel is fully open, so repeated presses or a press mid-animation do
    /// nothing.
    /// </summary>
    void Done()
    {
        print("Done");

        if (_state == state.Open)
        {
            _state = state.Moving; StartCoroutine(Closed()); OpenSequence.PlayBackwards();
        }
    }

    /// <summary>
    /// Runs on fixed timers, not on sequence events: the blocker goes off 0.5 s after Done, and
    /// _state becomes Closed 1.5 s after Done.
    /// </summary>
    IEnumerator Closed()
    {
        yield return new WaitForSeconds(0.5f);
        turnOffBlocker();
        yield return new WaitForSeconds(1f);
        _state = state.Closed;
    }

    /// <summary>
    /// Single-player only: flips GuideOff, keeps GuidesOn as its opposite, updates the label and
    /// saves.
    /// </summary>
    void GuidesToggle()
    {
        print("GuidesToggle");

        if (!H2HMode)
        {
            if (!_InputTouchSinglePlayer.GuideOff)
            {
                GuidesOn = false;
                _InputTouchSinglePlayer.GuideOff = true;
                GuidesLabel.text = "GUIDES OFF";
            }
            else
            {
                GuidesOn = true;
                _InputTouchSinglePlayer.GuideOff = false;
                GuidesLabel.text = "GUIDES ON";
            }
            _InputTouchSinglePlayer.SAVE();
        }
    }

    /// <summary>
    /// Flips the lock for the current mode: WheelLocked in wheel mode and SliderLocked in slider
    /// mode. In buttons mode neither flag is set, so only SAVE runs.
    /// </summary>
    void FixedFreeToggle()
    {
        print("FixedToggle");

        if (!H2HMode)
        {
            if (_InputTouchSinglePlayer.WheelSteering)
            {
                if (InputMgr.instance._InputTouchSinglePlayer.WheelLocked)
                {
                    InputMgr.instance._InputTouchSinglePlayer.WheelLocked = false;
                    FixedLabel.text = "FREE";
                }
                else
                {
                    InputMgr.instance._InputTouchSinglePlayer.WheelLocked = true;
                    FixedLabel.text = "FIXED";
                }
            }

            if (_InputTouchSinglePlayer.RelativeSteering)
            {
                if (InputMgr.instance._InputTouchSinglePlayer.SliderLocked)
                {
                    InputMgr.instance._InputTouchSinglePlayer.SliderLocked = false;
                    FixedLabel.text = "FREE";
                }
                else
                {
                    InputMgr.instance._InputTouchSinglePlayer.SliderLocked = true;
                    FixedLabel.text = "FIXED";
                }
            }

            _InputTouchSinglePlayer.SAVE();
        }
    }
    Sequence editSequnence;
    /// <summary>
    /// Slides the whole panel out of view over 0.5 s and tells the input component to enter its
    /// edit mode. Player 1 moves 900 left with Edit(1), player 2 moves 900 right with Edit(2), and
    /// single-player moves 800 down with Edit(). Any earlier edit slide is killed first.
    /// </summary>
    void EditButtons()
    {
        print("EditButtons");


        if (editSequnence != null)
        {
            editSequnence.Kill();
        }

        editSequnence = new Sequence(new SequenceParms().AutoKill(true));

        if (H2HMode)
        {
            if(!player2)
            {
                editSequnence.Insert(0, HOTween.To(thisTransform, 0.5f, new TweenParms().Prop("localPosition", Vector3.left * 900).Ease(EaseType.EaseInExpo)));
            
                _InputTouchMultiPlayer.Edit(1);
            }
            else
            {
                editSequnence.Insert(0, HOTween.To(thisTransform, 0.5f, new TweenParms().Prop("localPosition", Vector3.right * 900).Ease(EaseType.EaseInExpo)));
            
                _InputTouchMultiPlayer.Edit(2);
            }
          
        }
        else
        {
            _InputTouchSinglePlayer.Edit();
            editSequnence.Insert(0, HOTween.To(thisTransform, 0.5f, new TweenParms().Prop("localPosition", Vector3.down * 800).Ease(EaseType.Linear)));
        }
        editSequnence.Play();
    }

    void Update()
    {
    }
}
