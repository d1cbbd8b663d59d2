/*
 * Slides a card panel in and out with HOTween sequences and tracks progress in a three-value state
 * (Closed, Moving, Open). Open and Close kill the current sequence and build a new one; the
 * setOpen and setClosed callbacks inside it move the state to Open or Closed. Show toggles the
 * card: from Closed it replays or rebuilds the opening, and from Open it plays back or closes,
 * then waits in a coroutine for Closed before ReOpen slides out and back in. The panel clip range,
 * table hook, camera and group hook are animated only when they are assigned.
 */
using Holoville.HOTween;
using UnityEngine;
using System.Collections;

public class TournamentCardInfo : MonoBehaviour
{
    public enum state
    {
        Closed,
        Moving,
        Open,
    }

    /// <summary>
    /// The current sequence, replaced by each Open, Close and ReOpen; Show and Hide reuse it, and
    /// Hide calls PlayBackwards on it with no null check.
    /// </summary>
    private Sequence sequence;

    public UILabel titleLable;
    public Transform CardTrans;
    /// <summary>
    /// Tween target only: each sequence tweens it to 1 so that its OnRewinded or OnComplete
    /// callback fires at a chosen point in the sequence.
    /// </summary>
    public float tempEnd;

    public state _state;

    public ChallengeCardInfo_Challenge _ChallengeCardInfo_Challenge;

    public Transform tableHook;
    public Vector3 offset;

    public UIPanel panel;
    /// <summary>
    /// Open clip range captured in Awake; the hidden clip range is this plus 600 on x.
    /// </summary>
    public Vector4 panelVector;

    public Camera cam;
    public Transform camTrans;
    public Vector3 Rotation;

    public UITexture texture;

    public Transform groupTransHook;

    private ChallengeMgr _ChallengeMgr;

    void Awake()
    {
        // Awake runs before Start, so the unshifted clip range is saved before Start offsets it.
        if (panel) panelVector = panel.clipRange;
    }

    void Start()
    {
        // Starts hidden: the clip range is shifted 600 on x, and the table hook is parked 3400 up,
        // the same height Close sends it to.
        if (panel) panel.clipRange = panelVector + new Vector4(600, 0, 0, 0);
        if (tableHook) tableHook.localPosition = new Vector3(-160, 3400, 0);
    }

    private void ReOpen()
    {
        // Two phases: from 0 to 0.8 s the card moves out to x -600 with CardTrans at -45; from 0.8
        // to 1.6 s both move back to 0 and -320.
        sequence = new Sequence(new SequenceParms().AutoKill(true));
        // A 0.01 s tween at time 0, so rewinding this sequence to its start calls setClosed.
        sequence.Insert(0, HOTween.To(this, .01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.Linear).OnRewinded(setClosed)));
        sequence.Insert(0, HOTween.To(transform, .8f, new TweenParms().Prop("localPosition", new Vector3(-600, 0, 0)).Ease(EaseType.Linear)));
        // updateInfo fires at the 0.8 s turnaround, between the outward and return phases.
        sequence.Insert(0, HOTween.To(CardTrans, .8f, new TweenParms().Prop("localPosition", new Vector3(-45, 0, 0)).Ease(EaseType.Linear).OnComplete(updateInfo)));
        sequence.Insert(.8f, HOTween.To(transform, .8f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutSine)));
        sequence.Insert(.8f, HOTween.To(CardTrans, .8f, new TweenParms().Prop("localPosition", new Vector3(-320, 0, 0)).Ease(EaseType.EaseInOutSine)));
        if (groupTransHook)
        {
            sequence.Insert(0, HOTween.To(groupTransHook, .8f, new TweenParms().Prop("localPosition", new Vector3(0, -100, 0)).Ease(EaseType.Linear)));
            sequence.Insert(.8f, HOTween.To(groupTransHook, .8f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutSine)));
        }
        // sequence.duration is 1.6 s here, so this 0.1 s tween calls setOpen at 1.7 s, after all
        // movement.
        sequence.Insert(sequence.duration, HOTween.To(this, .1f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.Linear).OnComplete(setOpen)));
        sequence.Play();
    }

    public void Close()
    {
        _state = state.Moving;
        // Kill the previous sequence so a running Open sequence cannot fight this one.
        if (sequence != null) sequence.Kill();
        sequence = new Sequence(new SequenceParms().AutoKill(true));
        sequence.Insert(0, HOTween.To(this, .01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.Linear).OnRewinded(setClosed)));
        sequence.Insert(0, HOTween.To(transform, .8f, new TweenParms().Prop("localPosition", new Vector3(-700, 0, 0)).Ease(EaseType.Linear)));
        if (tableHook) sequence.Insert(0, HOTween.To(tableHook, .8f, new TweenParms().Prop("localPosition", offset + new Vector3(0, 3400, 0)).Ease(EaseType.Linear)));
        if (panel) sequence.Insert(0, HOTween.To(panel, .8f, new TweenParms().Prop("clipRange", panelVector + new Vector4(600, 0, 0, 0)).Ease(EaseType.Linear)));
        // setClosed is hooked to the end of this 0.8 s tween, so the state becomes Closed after
        // 0.8 s.
        sequence.Insert(0, HOTween.To(CardTrans, .8f, new TweenParms().Prop("localPosition", new Vector3(-45, 0, 0)).Ease(EaseType.Linear).OnComplete(setClosed)));
        if (groupTransHook)
        {
            // The group hook takes only 0.5 s, so it arrives at (368, -100) before the other
            // tweens finish.
            sequence.Insert(0, HOTween.To(groupTransHook, .5f, new TweenParms().Prop("localPosition", new Vector3(368, -100, 0)).Ease(EaseType.Linear)));
        }
        sequence.Play();
    }

    private void turnOffCam()
    {
        cam.enabled = false;
    }

    public void Open()
    {
        _state = state.Moving;
        if (sequence != null) sequence.Kill();
        sequence = new Sequence(new SequenceParms().AutoKill(true));
        sequence.Insert(0, HOTween.To(this, .01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.Linear).OnRewinded(setClosed)));
        sequence.Insert(0, HOTween.To(transform, .8f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutSine)));
        // setOpen fires at 0.8 s, while the 10.2 s camera rotation below is still running, so the
        // state reads Open during the rotation.
        sequence.Insert(0, HOTween.To(CardTrans, .8f, new TweenParms().Prop("localPosition", new Vector3(-320, 0, 0)).Ease(EaseType.EaseInOutSine).OnComplete(setOpen)));

        if(tableHook) sequence.Insert(0, HOTween.To(tableHook, .4f, new TweenParms().Prop("localPosition", offset).Ease(EaseType.Linear)));
        if (panel) sequence.Insert(0, HOTween.To(panel, .4f, new TweenParms().Prop("clipRange", panelVector).Ease(EaseType.EaseInOutSine)));
        if (cam)
        {
            cam.enabled = true;
            // The rotation is reset before the tween, so each Open rotates from identity to
            // Euler(Rotation).
            camTrans.localRotation = Quaternion.identity;
            sequence.Insert(0, HOTween.To(camTrans /*to rotate */, 10.2f, new TweenParms().Prop("localRotation", Quaternion.Euler(Rotation)).Ease(EaseType.EaseInOutCubic)));
        }
        if (groupTransHook)
        {
            // Starts 0.2 s in and ends at 1.0 s, at x 368.
            sequence.Insert(.2f, HOTween.To(groupTransHook, .8f, new TweenParms().Prop("localPosition", Vector3.right*368).Ease(EaseType.EaseInOutSine)));
        }
        sequence.Play();
    }

    public void showTable()
    {
        print("showTable");
        // A standalone tween outside the sequence, so killing the sequence in Open or Close does
        // not stop it; it starts after 0.35 s.
        if (panel) HOTween.To(panel, .4f, new TweenParms().Prop("clipRange", panelVector).Ease(EaseType.EaseInOutSine).Delay(.35f));
    }

    public void hideTable()
    {
        print("hideTable");
        if (panel) HOTween.To(panel, .4f, new TweenParms().Prop("clipRange", panelVector + new Vector4(600, 0, 0, 0)).Ease(EaseType.EaseOutSine).Delay(0f));
    }

    void Update()
    {
    }

    void setOpen()
    {
        _state = state.Open;
    }

    void setClosed()
    {
        // Runs when Close finishes or when a sequence is rewound to its start, so the camera is
        // left unrotated in both cases.
        if (cam) camTrans.localRotation = Quaternion.identity;
        _state = state.Closed;
    }

    /// <summary>
    /// go is not used; this always runs ReOpen.
    /// </summary>
    public void OpenNextMatch(GameObject go)
    {
        print("ChangeStage");
        ReOpen();
    }

    /// <summary>
    /// From Closed, replays the existing sequence forward, or opens afresh if it was killed; from
    /// Open, rewinds it (or closes afresh if it was killed) and reopens once Closed is reached.
    /// While Moving nothing happens.
    /// </summary>
    public void Show()
    {
        // Assumes a sequence was built earlier.
        if (_state == state.Closed)
        {
            // Setting Moving here stops the Open branch below from also running in the same call.
            _state = state.Moving;
            // These sequences are AutoKill, so a completed one is destroyed and cannot be
            // replayed; Open then builds a new one.
            if (sequence.destroyed) Open();
            else sequence.PlayForward();
        }

        if (_state == state.Open)
        {
            _state = state.Moving;
            if (sequence.destroyed) Close();
            else Hide();
            // Whichever path runs, ReOpen starts only once setClosed has run.
            StartCoroutine(ReShow());
        }
    }

    public void Hide()
    {
        // Reaching the start of the sequence fires the tempEnd tween's OnRewinded, which calls
        // setClosed.
        sequence.PlayBackwards();
    }

    IEnumerator ReShow()
    {
        // Polls once per frame; it ends only after the state becomes Closed.
        while (_state != state.Closed)
        {
            yield return null;
        }
        ReOpen();
    }

    public void updateInfo()
    {
    }
}
