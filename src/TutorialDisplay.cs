/*
 * Plays a step-by-step picture tutorial overlay: it fades in a dimming cover and labels, slides
 * each tutorial picture in from the right, waits for a tap or space press, then slides the picture
 * out to the left and brings in the next one. Start hides everything and runs ShowFirst. Update
 * passes input to Change only while the state is Open. Change either chains into showNext and
 * showNextNow or fades everything out and sets tutorialDone. The count field is the index of the
 * shown picture, and each step replaces the sequence field with a new HOTween sequence.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System.IO;

public class TutorialDisplay : MonoBehaviour
{
    /// <summary>
    /// Open is set only when the last tween of a reveal finishes, and Closed as soon as input is
    /// taken, so input that arrives mid-animation is ignored.
    /// </summary>
    public enum state
    {
        Closed = 0,
        Moving = 1,
        Open = 2
    };

    public Challenge _Challenge;
    public UITexture texture;
    private Transform textureTrans;
    public UISprite cover;
    public UILabel titleLabel;
    public UILabel stepLabel;
    public UILabel continueLabel;

    public bool tutorialDone;

    private Sequence sequence;

    public PictureNames PictureNamesList;
    public state _state;

    /// <summary>
    /// Index into PictureNamesList._list of the picture on screen; the step label shows it plus
    /// one.
    /// </summary>
    private int count;
    /// <summary>
    /// Title used for practice matches, where no localized mode name is looked up.
    /// </summary>
    public string ExtraText = string.Empty;
    // Use this for initialization
    void Start()
    {            
        transform.localPosition = Vector3.zero;
        cover.color = Color.clear;
        this.titleLabel.color = Color.clear;
        this.stepLabel.color = Color.clear;
        this.continueLabel.color = Color.clear;

        textureTrans = texture.transform;
        // Parks the picture 2000 units to the right, off screen, so the reveal can slide it to the
        // centre.
        textureTrans.transform.localPosition = Vector3.right * 2000;
        // When a Challenge is assigned, its picture list replaces the one set on this component.
        if (_Challenge != null)
        {
            PictureNamesList = _Challenge.PictureNamesList;
        }
        StartCoroutine(ShowFirst());
    }

    /// <summary>
    /// Resets the index and the completion flag and re-runs Start. The texture colour is restored
    /// here because the final fade-out clears it and Start does not touch it.
    /// </summary>
    public void Restart()
    {
        count = 0;
        texture.color = Color.white;
        tutorialDone = false;
        Start();
    }

    private void setOpen()
    {
        _state = state.Open;
    }

    private void setClosed()
    {
        _state = state.Closed;
    }

    private IEnumerator ShowFirst()
    {
        string textName = string.Empty;

        // Picks the title by match type; any other type leaves the title empty.
        switch(MatchMgr.instance.matchType)
		{
			case MatchMgr.MatchType.practice:
                textName = ExtraText;
                break;
			case MatchMgr.MatchType.timeAttack:
                textName = Language.Get("TIME_ATTACK", "MAIN_MENU");
                break;
			case MatchMgr.MatchType.goalAttack:
                textName = Language.Get("GOAL_ATTACK", "MAIN_MENU");
                break;
			case MatchMgr.MatchType.blockAttack:
                textName = Language.Get("CANNON_DEFENCE", "MAIN_MENU");
                break;
			case MatchMgr.MatchType.multiBall:
                textName = Language.Get("MULTI_BALL", "MAIN_MENU");
                break;
			case MatchMgr.MatchType.ballSorter:
                textName = Language.Get("BALL_SORTER", "MAIN_MENU");
                break;
		}

        stepLabel.text = "STEP - " + (count + 1);
        titleLabel.text = textName;

        
        // Pictures load from Resources under GUIExtras/Tutorials by the text of each list entry;
        // the list must hold at least one entry.
        texture.mainTexture = Resources.Load("GUIExtras/Tutorials/" + PictureNamesList._list[0].text) as Texture2D;

        yield return new WaitForEndOfFrame();

        sequence = new Sequence(new SequenceParms().AutoKill(false));

        // Timeline: the cover darkens to half-black over 1.5 s, the title fades in at 1.5 s, the
        // step label at 1.8 s, the picture slides in at 2.1 s and the continue label at 2.2 s.
        // That last tween's completion opens input at about 2.7 s.
        sequence.Insert(0, HOTween.To(cover, 1.5f, new TweenParms().Prop("color", new Color(0, 0, 0, 0.5f)).Ease(EaseType.EaseOutExpo)));
        sequence.Insert(1.5f, HOTween.To(titleLabel, 0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutExpo)));
        sequence.Insert(1.8f, HOTween.To(stepLabel, 0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutExpo)));
        sequence.Insert(2.1f, HOTween.To(textureTrans, 0.5f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo)));
        sequence.Insert(2.2f, HOTween.To(continueLabel, 0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutExpo).OnComplete(setOpen)));

        sequence.Play();
    }

   

    // Update is called once per frame
    void Update()
    {
        if (_state != state.Open) { return;}
        

            // Only the end of the first touch counts, so one tap starts one Change.
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    StartCoroutine(Change());
                }
            }
        if(Input.GetKeyUp("space"))             // For PC version testing
        {
                StartCoroutine(Change());   


        }
    }

    IEnumerator Change()
    { 
        // Closing first makes any further taps do nothing until the next reveal reopens input.
        setClosed();

        yield return new WaitForEndOfFrame();

        sequence = new Sequence(new SequenceParms().AutoKill(false));

        // Advances, then compares with the list size. With three pictures, presses take count to 1
        // and 2 (showing steps 2 and 3), and the third press makes it 3, which runs the fade-out
        // branch.
        count++;
        
        if (count != PictureNamesList._list.Count)
        {
            sequence.Insert(0, HOTween.To(stepLabel, 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInExpo)));
            sequence.Insert(0, HOTween.To(textureTrans, 0.5f, new TweenParms().Prop("localPosition", Vector3.left * 2000f).Ease(EaseType.EaseInExpo)));
            // The picture leaves to the left, and showNext runs when the continue label has faded,
            // 0.5 s later.
            sequence.Insert(0, HOTween.To(continueLabel, 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseOutExpo).OnComplete(showNext)));



            sequence.Play();
        }
        else
        {
            sequence.Insert(0, HOTween.To(cover, 0.5f, new TweenParms().Prop("color", new Color(0, 0, 0, 0)).Ease(EaseType.EaseInExpo)));
            sequence.Insert(0, HOTween.To(titleLabel, 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInExpo)));
            sequence.Insert(0, HOTween.To(stepLabel, 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInExpo)));
            sequence.Insert(0, HOTween.To(texture, 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInExpo)));
            // In the final branch everything fades together over 0.5 s and setDone marks the
            // tutorial finished; input stays closed.
            sequence.Insert(0, HOTween.To(continueLabel, 0.5f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.EaseInExpo).OnComplete(setDone)));

            sequence.Play();
            
        }

    }

    private void showNext()
    {

        // Loads the next picture while it is off screen, then moves it back to the right-hand
        // start point before the slide-in.
        texture.mainTexture = Resources.Load("GUIExtras/Tutorials/" + PictureNamesList._list[count].text) as Texture2D;
        textureTrans.transform.localPosition = Vector3.right * 2000;
        stepLabel.text = "STEP - " + (count + 1);
        
        StartCoroutine(showNextNow());

    }

    private IEnumerator showNextNow()
    {

        yield return new WaitForEndOfFrame();

        sequence = new Sequence(new SequenceParms().AutoKill(false));

        // Unlike the first reveal, all four tweens start together; the continue label's completion
        // reopens input.
        sequence.Insert(0, HOTween.To(titleLabel, 0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutExpo)));
        sequence.Insert(0, HOTween.To(stepLabel, 0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutExpo)));
        sequence.Insert(0, HOTween.To(textureTrans, 0.5f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo)));
        sequence.Insert(0, HOTween.To(continueLabel, 0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutExpo).OnComplete(setOpen)));



        sequence.Play();

    }

    private void setDone()
    {
        this.tutorialDone = true;
    }

}
