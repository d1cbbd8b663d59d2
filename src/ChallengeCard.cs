/*
 * Drives one menu card that opens to show its stage and challenge tabs and closes back to its main
 * tab. Show toggles between the two through a Closed/Moving/Open state. Opening points
 * ChallengeMgr at this card and its current stage, rebuilds the stage and challenge buttons,
 * refreshes the info panels and plays a HOTween sequence whose final callback sets Open. Closing
 * plays a reverse sequence whose callback hands the card back through
 * ChallengeCardMgr.MoveFromHook, sets Closed and turns the inner panels off again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using Holoville.HOTween;
using Debug = UnityEngine.Debug;

public class ChallengeCard : MonoBehaviour
{
    /// <summary>
    /// While the state is Moving, Show does nothing until a sequence callback sets Open or Closed.
    /// </summary>
    public enum state
    {
        Closed,
        Moving,
        Open
    }
    public int code;
    /// <summary>
    /// A dummy value that the short tweens animate only so that their callbacks fire at set points
    /// on the timeline.
    /// </summary>
    public float tempEnd;
    public state _state;

    private Sequence sequence;
    private Sequence closeSequence;

    public ChallengeMgr _ChallengeMgr;
    public ChallengeCardMgr _ChallengeCardMgr;
    public ChallengeCardInfo _ChallengeCardInfo;
    public Transform StageButtonHook;
    public Transform ChallengesButtonsHook;
    public GameObject CardInfo;
    public Transform MainTab;
    public Transform stageTabs;
    public Transform challengeTab;
    public UILabel TitleLabel;
    public int totalChallenges = 0;
    public int GoldPassed;
    public int SilverPassed;
    public int BronzePassed;
    public UIFilledSprite ring;
    public UILabel percentLabel;
    public UILabel GoldLabel;
    public UILabel SilverLabel;
    public UILabel BronzeLabel;
    public UITexture texture;
    public BoxCollider cover;

    public int[] requiredCars;

    /// <summary>
    /// Next challenge for each stage, indexed by currentStageNumber when the card opens, so that
    /// number must stay below the array length (5 by default).
    /// </summary>
    public int[] stageNextChallengeNumber=new int[5];
    public UISlicedSprite redButton;
    public UILabel openLabel;
    public UILabel closeLabel;
    public int currentStageNumber;
    public ChallengeCardStageButton[] stageButtons;
    public ChallengeCardChallengeButton[] challengeButtons;
    public ChallengeCardMain _ChallengeCardMain;
    public UIPanel stage_panel;
    public UIPanel challenge_panel;

    /// <summary>
    /// Panels whose DontUpdate flag is cleared while the card is open and set while it is closed.
    /// </summary>
    public UIPanel[] InternalPanels;
    public MenuButton menuButton;

    /// <summary>
    /// Places the tabs in the closed layout, the same positions Close tweens back to, and keeps the
    /// stage and challenge panels off until the card opens. Needs an object tagged ChallengeCardMgr
    /// in the scene.
    /// </summary>
    private void Awake()
    {
        _ChallengeMgr = ChallengeMgr.instance;
        _ChallengeCardMgr = GameObject.FindGameObjectWithTag("ChallengeCardMgr").GetComponent<ChallengeCardMgr>();
        MainTab.localPosition = Vector3.zero;
        stageTabs.localPosition = Vector3.left * 130;
        challengeTab.localPosition = Vector3.left * 600;
        stage_panel.enabled = false;
        challenge_panel.enabled = false;
    }

    private void ShowStart()
    {
        EnableInternalPanels();
        _ChallengeMgr.currentCard = this;


        _ChallengeMgr.currentStageNumber = currentStageNumber;
        // Must follow the stage assignment above, since it indexes with the stage number just
        // stored.
        _ChallengeMgr.currentChallengeNumber = stageNextChallengeNumber[_ChallengeMgr.currentStageNumber];
        _ChallengeMgr.addStageButtons();
        _ChallengeMgr.addChallengeButtons();
        _ChallengeCardInfo.updateInfo();

        _ChallengeCardInfo._ChallengeCardInfo_Challenge.updateInfo();
        // AutoKill(false) keeps the sequence after it finishes, so Close can still pause it and a
        // rewind can fire setClosed through the first tween's OnRewinded.
        sequence = new Sequence(new SequenceParms()
				  .AutoKill(false));
        sequence.Insert(0, HOTween.To(this, .01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo)
							.OnStart(updateInfo)
                            
							.OnRewinded(setClosed)
							));//This is placed from 0 on the Timeline and it's very fast
        
            // Every tab slide starts at 0.75s and runs 0.75s, so all of them end at 1.5s. The
            // final tween is inserted at sequence.duration, which is 1.5 by then, and calls
            // setOpen at about 1.6s.
            float bla = 0.75f;

             sequence.Insert(bla, HOTween.To(MainTab, bla,
                   new TweenParms().Prop("localPosition", new Vector3(-300, 0, 0)).Ease(EaseType.EaseInOutExpo)
                ));
             sequence.Insert(bla, HOTween.To(stageTabs, bla,
                   new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(EaseType.EaseInOutExpo)
                ));
             // The delay makes the sound start together with the slides.
             MenuSounds.instance.SwapMenuBack.PlayDelayed(bla);
             sequence.Insert(bla, HOTween.To(challengeTab, bla,
                   new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(EaseType.EaseInOutExpo)
                ));
        
              sequence.Insert(bla, HOTween.To(openLabel, bla,
                   new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInOutExpo)
                ));
                       sequence.Insert(bla, HOTween.To(closeLabel, bla,
                   new TweenParms().Prop("color", Color.black).Ease(EaseType.EaseInOutExpo)
                ));
                        sequence.Insert(bla, HOTween.To(redButton, bla,
                   new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)
                ));
        
        sequence.Insert(sequence.duration, HOTween.To(this, .1f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo)	.OnComplete(setOpen)));

        sequence.Play();
    }
    /// <summary>
    /// Pauses the opening sequence so it can't finish and call setOpen mid-close, then slides all
    /// three tabs back over 1s; the appended tween calls setClosed just after that.
    /// </summary>
    private void Close()
    {
        print("Close");
        sequence.Pause();
        MenuSounds.instance.SwapMenuBack.Play();
        closeSequence = new Sequence(new SequenceParms()
				  .AutoKill(false));
        closeSequence.Insert(0, HOTween.To(this, .01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo)
							));//This is placed from 0 on the Timeline and it's very fast

            float bla = 1;

             closeSequence.Insert(0, HOTween.To(MainTab, bla,
                   new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(EaseType.EaseInOutExpo)
                ));
             closeSequence.Insert(0, HOTween.To(stageTabs, bla,
                   new TweenParms().Prop("localPosition", new Vector3(-130, 0, 0)).Ease(EaseType.EaseInOutExpo)
                ));
             closeSequence.Insert(0, HOTween.To(challengeTab, bla,
                   new TweenParms().Prop("localPosition", new Vector3(-600, 0, 0)).Ease(EaseType.EaseInOutExpo)
                ));
        
        closeSequence.Append(HOTween.To(this, .01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo)
							.OnComplete(setClosed)
							));

        closeSequence.Play();
        
    }
    
    /// <summary>
    /// Only this callback sets Open, so Show treats the card as moving until the opening sequence
    /// has fully played.
    /// </summary>
    private void setOpen()
    {
        _state = state.Open;
        cover.enabled = false;
    }
    /// <summary>
    /// Called at the end of Close and when the opening sequence is rewound; it hands the card back
    /// to ChallengeCardMgr before marking it Closed.
    /// </summary>
    private void setClosed()
    {
        _ChallengeCardMgr.MoveFromHook();
        _state = state.Closed;
        cover.enabled = true;
        DisableInternalPanels();
    }
    private void EnableInternalPanels()
    {
        stage_panel.enabled = true;
        challenge_panel.enabled = true;
        for (int i = 0; i < InternalPanels.Length; i++)
        {
            InternalPanels[i].DontUpdate = false;
        }
        
    }
    private void DisableInternalPanels()
    {
        stage_panel.enabled = false;
        challenge_panel.enabled = false;
        for (int i = 0; i < InternalPanels.Length; i++)
        {
            InternalPanels[i].DontUpdate = true;
        }
    }


    /// <summary>
    /// The first branch leaves the state at Moving, so the second check fails and one call never
    /// both opens and closes the card.
    /// </summary>
    public void Show()
    {
        
        if (_state == state.Closed)
        {
            _state = state.Moving;
            EnableInternalPanels();
            ShowStart();
        }
        
        if (_state == state.Open)
        {
            _state = state.Moving;
            Hide();
        }

        
    }
    /// <summary>
    /// Expects at least four stage buttons; their highlights are cleared before the close animation
    /// starts.
    /// </summary>
    public void Hide()
    {
        stageButtons[0].menuButton.UnHighLight();
        stageButtons[1].menuButton.UnHighLight();
        stageButtons[2].menuButton.UnHighLight();
        stageButtons[3].menuButton.UnHighLight();
        Close();

    }

    /// <summary>
    /// Waits one frame at a time until the card reports Closed, then opens it again.
    /// </summary>
    IEnumerator ReShow()
    {
        while (_state != state.Closed)
        {
            yield return null;
        }
        Show();
    }


    public void updateInfo()
    {

    }
    /// <summary>
    /// Destroys the texture's material and GameObject together with the card, so they don't outlive
    /// it.
    /// </summary>
    void OnDestroy()
    {


        Destroy(texture.material);
        Destroy(texture.gameObject);



    }

}
