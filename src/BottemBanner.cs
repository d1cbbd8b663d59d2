/*
 * Plays a banner animation with HOTween on the UI objects held in its public fields. ShowBanner
 * first snaps the elements to a start pose (mostly transparent and shrunk, with the text set and
 * enlarged, the streak parked off to the left). It then starts overlapping color, scale and
 * position tweens with staggered delays, so each call replays the whole animation from that same
 * pose. hideBanner fades the same elements to transparent over 0.8 seconds and leaves position and
 * scale alone, so a later ShowBanner depends on its own reset. The starter coroutine chains show,
 * hide and show again with waits in between.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections;

public class BottemBanner : MonoBehaviour {

	public GameObject CenterText;
	public GameObject Bar;
	public GameObject Glow;
	public GameObject Logo;
	
	public GameObject Medal_Gold;
	public GameObject Medal_Silver;
	public GameObject Medal_Bronze;

	public GameObject BottemBar;
	
	
	public Transform streak;
 
	
	
	void Start () {
	
	}
	
	/// <summary>
	/// Runs show, hide, show: the banner shows 1 s after the coroutine starts, hides 3 s later and
	/// shows again 2 s after that.
	/// </summary>
	IEnumerator starter()
	{
		
		yield return new WaitForSeconds(1);
		ShowBanner("Goal");
		
		yield return new WaitForSeconds(3);
		hideBanner();
	
		
		yield return new WaitForSeconds(2);
		ShowBanner("Fuck Yeah");
		
	}

	
	
	
	public void ShowBanner(string inString)
	{
		
		
		
		
		// Reset step: every tween below animates from these values, so this block has to run
		// before the tweens are created.
		Bar.transform.localScale = new Vector3(60,70,0);
		Glow.transform.localScale = new Vector3(190,200,0);
		
		Glow.GetComponent<UIColorAnimator>().color = new Color(1,1,1,0);
		BottemBar.GetComponent<UIColorAnimator>().color = new Color(1,1,1,0);
		CenterText.GetComponent<UIColorAnimator>().color = new Color(1,1,1,0);
		
		Logo.GetComponent<UIColorAnimator>().color = new Color(1,1,1,0);
		
		Logo.GetComponent<UIColorAnimator>().color = new Color(1,1,1,0);
		
		Logo.GetComponent<UIColorAnimator>().color = new Color(1,1,1,0);
		
		Medal_Gold.GetComponent<UIColorAnimator>().color = new Color(1,1,1,0);
		Medal_Silver.GetComponent<UIColorAnimator>().color = new Color(1,1,1,0);
		Medal_Bronze.GetComponent<UIColorAnimator>().color = new Color(1,1,1,0);
		
		BottemBar.transform.localPosition = Vector3.zero;
		BottemBar.transform.localScale = new Vector3(50,40,0);
		
		CenterText.GetComponent<UILabel>().text = inString;
		
		// The text is enlarged 1.6 times here and later tweened to 0.625 times this value; 1.6 ×
		// 0.625 = 1, so it settles at the scale it had when the call began.
		CenterText.transform.localScale *= 1.6f;
		
		
		// Parks the streak at x -1400 so the tween below can sweep it across to +1400.
		streak.localPosition = new Vector3(-1400,0,0);
		
		
		// The glow fades in over 0.15 s. Its fade-out below starts at 0.29 s, after this tween has
		// ended, so the two color tweens never overlap.
		HOTween.To(Glow.GetComponent<UIColorAnimator>(),0.15f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInQuad));
		
		HOTween.To(Glow.transform,0.32f, new TweenParms().Prop("localScale", new Vector3(1670,600,0)).Delay(0.2f).Ease(EaseType.EaseInQuad));
		
		
		HOTween.To(Logo.GetComponent<UIColorAnimator>(),0.5f, new TweenParms().Prop("color", new Color(1,1,1,1)).Delay(0.09f).Ease(EaseType.EaseInQuad));
		HOTween.To(Logo.transform,0.4f, new TweenParms().Prop("localPosition", new Vector3(0,-44,0)).Delay(0.2f).Ease(EaseType.EaseOutQuad));
		
		HOTween.To(streak.transform,0.4f, new TweenParms().Prop("localPosition", new Vector3(1400,0,0)).Delay(0.2f).Ease(EaseType.EaseOutQuad));
		
		
		HOTween.To(BottemBar.GetComponent<UIColorAnimator>(),0.5f, new TweenParms().Prop("color", new Color(1,1,1,1)).Delay(0.09f).Ease(EaseType.EaseInQuad));
		// EaseInBack first dips the width slightly below 50 and then grows it to 160, giving a
		// wind-up. It has no delay, so it starts at once.
		HOTween.To(BottemBar.transform,0.32f, new TweenParms().Prop("localScale", new Vector3(160,40,0)).Delay(0).Ease(EaseType.EaseInBack));
		HOTween.To(BottemBar.transform,0.4f, new TweenParms().Prop("localPosition", new Vector3(0,-44,0)).Delay(0.2f).Ease(EaseType.EaseOutQuad));
		
		
		
		

		HOTween.To(Glow.GetComponent<UIColorAnimator>(),0.5f, new TweenParms().Prop("color", new Color(0,0,0,0)).Delay(0.29f).Ease(EaseType.EaseInOutQuad));
		
		
		
		HOTween.To(Bar.GetComponent<UIColorAnimator>(),0.24f, new TweenParms().Prop("color", Color.white).Delay(0.2f).Ease(EaseType.EaseOutQuad));
		HOTween.To(Bar.transform,0.4f, new TweenParms().Prop("localScale", new Vector3(370,60,0)).Delay(0.2f).Ease(EaseType.EaseOutQuad));
		
		HOTween.To(CenterText.GetComponent<UIColorAnimator>(),0.8f, new TweenParms().Prop("color", Color.white).Delay(0.2f).Ease(EaseType.EaseOutQuad));
		// The target comes from the already enlarged scale, so this line must stay after the 1.6
		// multiply. The 0.5 s delay keeps the text large while it fades in.
		HOTween.To(CenterText.transform,0.7f, new TweenParms().Prop("localScale", CenterText.transform.localScale * 0.625f).Delay(0.5f).Ease(EaseType.EaseOutQuad));
		
	}
	
	/// <summary>
	/// Passes inString on to the one-argument overload, which does all the work.
	/// </summary>
	public void ShowBanner(string inString,float scale)
	{
		
		ShowBanner(inString);
		
	}
	
	/// <summary>
	/// Only colors are tweened, so each element stays wherever ShowBanner left it and simply
	/// becomes invisible.
	/// </summary>
	public void hideBanner()
	{
		
		HOTween.To(CenterText.GetComponent<UIColorAnimator>(),0.8f, new TweenParms().Prop("color", new Color(1,1,1,0)).Ease(EaseType.EaseOutQuad));
		HOTween.To(Bar.GetComponent<UIColorAnimator>(),0.8f, new TweenParms().Prop("color", new Color(1,1,1,0)).Ease(EaseType.EaseOutQuad));
		HOTween.To(Glow.GetComponent<UIColorAnimator>(),0.8f, new TweenParms().Prop("color", new Color(1,1,1,0)).Ease(EaseType.EaseOutQuad));
		HOTween.To(Logo.GetComponent<UIColorAnimator>(),0.8f, new TweenParms().Prop("color", new Color(1,1,1,0)).Ease(EaseType.EaseOutQuad));
		
		
		HOTween.To(Medal_Gold.GetComponent<UIColorAnimator>(),0.8f, new TweenParms().Prop("color", new Color(1,1,1,0)).Ease(EaseType.EaseOutQuad));
		HOTween.To(Medal_Silver.GetComponent<UIColorAnimator>(),0.8f, new TweenParms().Prop("color", new Color(1,1,1,0)).Ease(EaseType.EaseOutQuad));
		HOTween.To(Medal_Bronze.GetComponent<UIColorAnimator>(),0.8f, new TweenParms().Prop("color", new Color(1,1,1,0)).Ease(EaseType.EaseOutQuad));
		
		HOTween.To(BottemBar.GetComponent<UIColorAnimator>(),0.8f, new TweenParms().Prop("color", new Color(1,1,1,0)).Ease(EaseType.EaseOutQuad));
		
	}
	
	void Update () {
		
	}
}
