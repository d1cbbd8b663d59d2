/*
 * Fades a credits UIPanel in and out with HOTween. Start hides it, Show and Hide each replace any
 * running fade, and the static instance exposes the panel to other code.
 */
using UnityEngine;
using Holoville.HOTween;
public class CreditsPanel : MonoBehaviour
{
    public UIPanel panel;

    public bool Open = false;

    public static CreditsPanel instance;

    void OnDestroy()
    {
        instance = null;
    }               

	// Use this for initialization
	void Awake()
    {
        instance = this;
	}
	
	void Start()
    {
       
        panel.alpha = 0;
	}

    Sequence sequence;
    public void Show()
    {
        if (sequence != null)
        {
            sequence.Kill();
        }
        sequence = new Sequence(new SequenceParms().AutoKill(true));

        // Starts after a 0.9 s delay and reaches full alpha 2 s later, about 2.9 s after Show.
        sequence.Insert(0.9f, HOTween.To(panel, 2f, new TweenParms().Prop("alpha", 1).Ease(EaseType.EaseOutExpo)));
       
        sequence.Play();

        Open = true;
    }

    public void Hide()
    {
        if (sequence != null)
        {
            sequence.Kill();
        }
        sequence = new Sequence(new SequenceParms().AutoKill(true));

        // The fade out waits 0.4 s, then runs for 1 s.
        sequence.Insert(0.4f, HOTween.To(panel, 1f, new TweenParms().Prop("alpha", 0).Ease(EaseType.EaseOutExpo)));

        sequence.Play();

    }
}
