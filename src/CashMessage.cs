/*
 * Shows a count label that drains to zero and launches up to ten coin or golden-ball sprite clones
 * that fly to targetHook. Bank starts both parts, Bank(delay) waits first, and setting bankItNOW
 * triggers Bank from Update.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
public class CashMessage : MonoBehaviour {
	public bool bankItNOW;
	public UILabel label;
	public UISprite sprite;
	public UITable table;
	public int amount;
	public bool GoldenBall;
	public float _scale = 60f;
	public Transform targetHook;
	public float amountTemp;
	public bool ChangeTextSize;
	private bool updateNow;
	public bool dontReduceTotal;
	public bool useBankAmount;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(ChangeTextSize)
		{
			label.transform.localScale = Vector3.one * 40f;
		}
		if(bankItNOW){
			bankItNOW = false;
			Bank ();
		}
		// While the drain tween runs, rounds the falling amountTemp into the "x" label each frame;
		// Done stops this and writes "x0".
		if(updateNow){
			label.text = "x" + Mathf.Round( amountTemp);
		}
	}

	public void Bank(){
		amountTemp = amount;
		// With dontReduceTotal set, the label is left as it was and only the flying sprites play.
		if(!dontReduceTotal){
			updateNow = true;
			HOTween.To(this, 1f, new TweenParms().Prop("amountTemp", 0f).Ease(EaseType.Linear).OnComplete(Done));
		}
		StartCoroutine(BankIt());
	}

	public void Bank(float delay){
		StartCoroutine(BankDelay(delay));
	}

	IEnumerator BankDelay(float delay){
		yield return new WaitForSeconds(delay);
		Bank ();
	}
	
	IEnumerator BankIt () {
		// Caps the clone count: an amount of 25 launches 10, and 0 or less launches none.
		int bankCount = Mathf.Clamp(amount, 0, 10);
		DDebugger.Log(gameObject.name + " " + bankCount);
		for (int i = 0; i < bankCount; i++){
			// Spacing between clones varies from 0.02 s to just under 0.15 s.
			yield return new WaitForSeconds(0.1f + Random.Range(-0.08f,0.05f));
			GameObject Go  = Instantiate(sprite.gameObject) as GameObject;			
			Transform tempTrans = Go.transform;
			tempTrans.parent = targetHook;
			
			// The clone is placed at the source sprite's world position, then jittered in
			// targetHook's local space by whole units from -10 to 9, with a fixed z.
			Vector3 pos = sprite.gameObject.transform.position;

			// Each clone expects a ParticleSystem on its first child.
			ParticleSystem pfx = tempTrans.GetChild(0).GetComponent<ParticleSystem>();


			UISprite _sprite = Go.GetComponent<UISprite>();
			_sprite.color = Color.clear;
			if(!GoldenBall){
				_sprite.spriteName = "CoinBig_Blur";
				_sprite.MakePixelPerfect();
			}else{
				_sprite.spriteName = "goldenBall_blur";
				_sprite.MakePixelPerfect();
			}
			
			tempTrans.position = pos;
			pos = tempTrans.localPosition;
			pos.z = 426.8975f;
			pos.x = pos.x + Random.Range(-10,10);
			pos.y = pos.y + Random.Range(-10,10);
			tempTrans.localPosition = pos;

			if(!GoldenBall){
				tempTrans.localScale = Vector3.one * _scale;
			}else{
				tempTrans.localScale = Vector3.one * _scale;
			}

			pfx.gameObject.SetActive(true);
			
			// Over 0.5 s the clone moves to targetHook's origin and shrinks to 30; it fades in
			// over 0.05 s, fades out after 0.45 s and is destroyed on completion.
			HOTween.To (tempTrans, 0.5f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.Linear));
			HOTween.To (tempTrans, 0.5f, new TweenParms().Prop("localScale", Vector3.one * 30f).Ease(EaseType.Linear));
			HOTween.To (_sprite, 0.05f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear));
			HOTween.To (_sprite, 0.05f, new TweenParms().Prop("color", Color.clear).Ease(EaseType.Linear).Delay(0.45f).OnComplete(() => Destroy(Go)));
		}
	}

	void Done(){
		updateNow = false;
		amountTemp = 0f;
		label.text = "x0";
	}

}
