/*
 * Scales a single dot between three sizes with 0.4 s tweens: 0 when hidden, 1.2 when selected and
 * 0.65 otherwise. Select and Deselect animate only when the selected flag changes, Show picks its
 * size from the current flag, and Hide leaves the flag as it is. Each call replaces the stored
 * sequence with a new one.
 */
using Holoville.HOTween;
using UnityEngine;

public class TournamentDots_Dot : MonoBehaviour
{
    private Sequence sequence;
    private Transform thisTrans;

    public bool selected;

    public UISprite sprite;

    void Awake()
    {
        // Cached in Awake so that every tween targets the same transform.
        thisTrans = transform;
    }

    /// <summary>
    /// Only the most recent sequence is stored, so only that one is killed.
    /// </summary>
    void OnDestroy() { if (sequence != null) sequence.Kill(); }

    public void Hide()
    {
        sequence = new Sequence(new SequenceParms());
        sequence.Append(HOTween.To(thisTrans, .4f, new TweenParms().Prop("localScale", Vector3.zero).Ease(EaseType.EaseOutSine)));
        sequence.Play();
    }

    public void Show()
    {
        if (selected)
        {
            sequence = new Sequence(new SequenceParms());
            sequence.Append(HOTween.To(thisTrans, .4f, new TweenParms().Prop("localScale", Vector3.one * 1.2f).Ease(EaseType.EaseInOutSine)));
            sequence.Play();
        }
        else
        {
            sequence = new Sequence(new SequenceParms());
            sequence.Append(HOTween.To(thisTrans, .4f, new TweenParms().Prop("localScale", Vector3.one * .65f).Ease(EaseType.EaseInOutSine)));
            sequence.Play();
        }
    }

    public void Select()
    {
        // The guard skips the tween when the dot is already selected, so repeated calls do not
        // restart the animation.
        if (!selected)
        {
            selected = true;
            sequence = new Sequence(new SequenceParms());
            sequence.Append(HOTween.To(thisTrans, .4f, new TweenParms().Prop("localScale", Vector3.one * 1.2f).Ease(EaseType.EaseInOutSine)));
            sequence.Play();
        }
    }

    public void Deselect()
    {
        if (selected)
        {
            selected = false;
            sequence = new Sequence(new SequenceParms());
            sequence.Append(HOTween.To(thisTrans, .4f, new TweenParms().Prop("localScale", Vector3.one * .65f).Ease(EaseType.EaseInOutSine)));
            sequence.Play();
        }
    }

    void Update()
    {

    }
}
