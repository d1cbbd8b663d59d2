/*
 * Shows a press-and-hold popup label: pressing builds a tween sequence the first time and plays it
 * forward, and releasing plays it backward. The sequence scales the root, box and arrow up and
 * fades the label to white. A static counter shared by every instance lets only one popup open at
 * a time. The counter is cleared when a hidden sequence rewinds to its start. Setup finds the glow
 * sprite and removes colour animators, Start collapses the root, and the sequence is built once
 * and reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LabelPopOver : MonoBehaviour
{
    public float tempEnd;
    public state _state = state.Closed;        // Currently visible state
    public enum state
    {
        Closed = 0,
        Moving,
        Open
    }

    private Holoville.HOTween.Sequence sequence = null;

    public Transform mainRoot;
    public UILabel textLabel;
    public Transform boxTrans;
    public Transform boxArrow;

    public UISprite Glow;

    /// <summary>
    /// Static, so it is shared by every LabelPopOver. It stays at 1 from the first Show until
    /// Closed runs, and presses on any instance are ignored meanwhile.
    /// </summary>
    private static int popUpCount = 0;

    public void Setup()
    {
        // If the child path is missing, Glow keeps whatever value it already had.
        Transform tGlow = transform.FindChild("PopUpPanel/Child/Sprite (Streak)");
        GameObject gGlow = null;
        if (tGlow)
        {
            gGlow = tGlow.gameObject;
        }
        if (gGlow)
        {
            Glow = gGlow.GetComponent<UISprite>();
        }
        if (gGlow)
        {
            UIColorAnimator t = Glow.GetComponent<UIColorAnimator>();
            // DestroyImmediate removes the component at once, not at the end of the frame.
            DestroyImmediate(t);
        }
        if (textLabel)
        {
            UIColorAnimator t = textLabel.GetComponent<UIColorAnimator>();
            DestroyImmediate(t);
        }
    }

    void Start()
    {
        // Only x and y are zeroed, so the popup is invisible until Show tweens the scale to
        // Vector3.one.
        mainRoot.transform.localScale = new Vector3(0f , 0f , 1f);
        // Glow must be set by this point, either in the inspector or by Setup.
        Glow.color = Color.black;
        Glow.enabled = false;
    }

    /// <summary>
    /// Runs from the OnRewinded callback of the tempEnd tween, that is, when Hide's backward
    /// playback reaches the start.
    /// </summary>
    void Closed()
    {
        popUpCount = 0;
    }

    void Show()
    {
        if (sequence == null)
        {
            // AutoKill(false) keeps the sequence after it completes, so later presses and releases
            // can replay it either way.
            sequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(false));
            // A 0.01s tween on tempEnd whose only role here is to carry the OnRewinded hook.
            sequence.Insert(0f, Holoville.HOTween.HOTween.To(this, 0.01f, new Holoville.HOTween.TweenParms().Prop("tempEnd", 1)
                                                                            .Ease(Holoville.HOTween.EaseType.EaseInOutExpo)
                                                                            .OnRewinded(Closed)));
            sequence.Insert(0f, Holoville.HOTween.HOTween.To(mainRoot.transform, 0.5f, new Holoville.HOTween.TweenParms().Prop("localScale", Vector3.one)
                                                                            .Ease(Holoville.HOTween.EaseType.EaseOutExpo)));
            // The box width is set from the text length when the sequence is built: 10 characters
            // gives 180 x 56. Later text changes are not picked up because the sequence is cached.
            sequence.Insert(0f, Holoville.HOTween.HOTween.To(boxTrans.transform, 0.5f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(textLabel.text.Length * 18, 56, 1))
                                                                                .Ease(Holoville.HOTween.EaseType.EaseOutExpo)));
            sequence.Insert(0f, Holoville.HOTween.HOTween.To(boxArrow.transform, 0.5f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(78, 58, 1))
                                                                               .Ease(Holoville.HOTween.EaseType.EaseOutExpo)));
            sequence.Insert(0f, Holoville.HOTween.HOTween.To(textLabel, 0.5f, new Holoville.HOTween.TweenParms().Prop("color", Color.white)
                                                                       .Ease(Holoville.HOTween.EaseType.Linear)));
        }
        sequence.PlayForward();
    }

    void Hide()
    {
        if (sequence != null)
        {
            // Before the first Show there is no sequence, so a release does nothing.
            sequence.PlayBackwards();
        }
    }

    IEnumerator ReShow()
    {
        // Polls once per frame until _state is Closed, then shows the popup.
        while (_state != state.Closed)
            yield return null;
        Show();
    }

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            // A press while the counter is 1 is ignored, but the release still calls Hide on this
            // instance.
            if (popUpCount == 0)
            {
                popUpCount = 1;
                Show();
            }
        }
        else
        {
            Hide();
        }
    }
}
