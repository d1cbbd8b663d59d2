/*
 * After the tutorial set is passed, rotates the target transform to TargetRotation with a 2 s
 * EaseOutBack tween that starts after delay. It can also wait for the tutorial's controls to
 * change first, and it plays the optional audio after the same delay.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using UnityEngine.UI;

public class RotateOnPass : MonoBehaviour {
    public TutorialSet tutset;
    public Transform trans;
    public Vector3 TargetRotation;
    public float delay;
    public AudioSource _AudioSource;
    public bool WaitForControlChange;
    // Use this for initialization
    void Start () {
        StartCoroutine(Passed());
    }

    IEnumerator Passed () {
        while (!tutset.passed)
            yield return null;

        print("Passed");
        if (WaitForControlChange)
        {
            while (!TutorialMgr.instance.ControlsChanged)
                yield return null;

            // Since waiting for the control change has already taken time, the tween starts 1.3 s
            // sooner; for example, a delay of 2 becomes 0.7. The field keeps the reduced value.
            delay = delay - 1.3f;

        }
        HOTween.To(trans, 2, new TweenParms().Prop("localRotation", Quaternion.Euler(TargetRotation)).Ease(EaseType.EaseOutBack).Delay(delay));

        if (_AudioSource)
        {
            StartCoroutine(PlayAudio(delay));
        }
        
    }

    IEnumerator PlayAudio(float Delay)
    {
        yield return new WaitForSeconds(Delay);
        _AudioSource.Play();
    }
}
