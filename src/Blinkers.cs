/*
 * Pulses one or two UI sprite lights with a looping HOTween sequence and a particle system, and
 * fades them back out on Stop. Awake hides both sprites and stops the particles. Blink and Stop
 * each kill the current sequence before building a new one, so only one runs at a time. light2 is
 * optional, and every use of it is checked first.
 */
using UnityEngine;
public class Blinkers : MonoBehaviour
{
	public UISprite light1;
	public UISprite light2;
    private Transform light2Trans;
    public ParticleSystem pfx;
    private Holoville.HOTween.Sequence sequence;
    
    void Awake()
    {
        if (light2)
        {
            light2Trans = light2.transform;
        }
        if (!light1) 
        {
            DDebugger.LogError("light1",gameObject);
        }
        else
        {
            light1.color = Color.clear;
        }
        
        if (light2)
        {
            light2.color = Color.clear;
        }
        pfx.Stop();

    }
    
    public void Blink(float speed)
    {
        if (sequence != null)
        {
            sequence.Kill();
        }
        
        // Loops(-1, Yoyo) repeats forever, playing forward then backward, so the lights brighten
        // and dim in turn.
        sequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(false).Loops(-1,Holoville.HOTween.LoopType.Yoyo));

        // Each tween starts one second in, which leaves a pause at each end of the yoyo. With
        // light2, the last tween is added at 4 seconds and holds its colour for one more second,
        // so each pass takes 5 seconds.
        sequence.Insert(1.0f, Holoville.HOTween.HOTween.To(light1,3,new Holoville.HOTween.TweenParms().Prop("color",Color.white).Ease(Holoville.HOTween.EaseType.EaseInOutQuad)));
        if (light2 != null)
        {
            sequence.Insert(1.0f, Holoville.HOTween.HOTween.To(light2Trans,3,new Holoville.HOTween.TweenParms().Prop("localScale",new Vector3(160,80,0)).Ease(Holoville.HOTween.EaseType.EaseInOutQuad)));
            sequence.Insert(1.0f, Holoville.HOTween.HOTween.To(light2,3,new Holoville.HOTween.TweenParms().Prop("color",new Color(0.3f,0.5f,0.99f,1)).Ease(Holoville.HOTween.EaseType.EaseInOutQuad)));
            sequence.Insert(sequence.duration, Holoville.HOTween.HOTween.To(light2,1,new Holoville.HOTween.TweenParms().Prop("color",new Color(0.3f,0.5f,0.99f,1)).Ease(Holoville.HOTween.EaseType.EaseInOutQuad)));
        }
        // speed scales playback: 2 makes a 5 second pass take 2.5 seconds.
        sequence.timeScale = speed;
        sequence.Play();

        
        
        if (pfx)
        {
            pfx.Play();
        }
    }
   
    public void Stop()
    {
        if (sequence != null)
        {
            sequence.Kill();
        }
        // manually tween back to scale 1
        sequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(true));
        sequence.timeScale = 1.0f;
        
        pfx.Stop();
        sequence.Insert(0,Holoville.HOTween.HOTween.To(light1,1,new Holoville.HOTween.TweenParms().Prop("color",Color.clear).Ease(Holoville.HOTween.EaseType.EaseInOutExpo)));
        if (light2 != null)
        {
            sequence.Insert(0,Holoville.HOTween.HOTween.To(light2,1,new Holoville.HOTween.TweenParms().Prop("color",Color.black).Ease(Holoville.HOTween.EaseType.EaseInOutExpo)));
            sequence.Insert(0,Holoville.HOTween.HOTween.To(light2Trans,1,new Holoville.HOTween.TweenParms().Prop("localScale",new Vector3(1,1,0)).Ease(Holoville.HOTween.EaseType.EaseInOutQuad)));
        }
        sequence.Play();
    }
}
