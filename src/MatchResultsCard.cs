/*
 * Shows an end-of-match card with six bonus rows and counters for cash and balls. Start clones the
 * card template six times below the hook. Show slides the rows in one by one and has HOTween count
 * two float fields up to the totals, which Update writes to the labels. When counting ends, the
 * exact totals are shown, and one second later the cash button is updated.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class MatchResultsCard : MonoBehaviour {
	
	/// <summary>
	/// Filled in Start together with bonusList; both need room for six entries.
	/// </summary>
	public MatchResultsCardBonus[] MatchResultsCardBonuss=new MatchResultsCardBonus[6];
	
	public Transform[] bonusList;
	
	public int totalAmount;
	public int totalBallAmount;
	
	public UISprite coinLabel;
	public UILabel totalLabel;
	public UILabel ballLabel;
	
	public float tempFloat;
	public float tempBallFloat;
	
	public MatchGUIMgr _MatchGUIMgr;
	
	public Transform hook;
	
	public GameObject card;
	
	public GameObject MatchWinButtons;
	public GameObject MatchLooseButtons;

	public CashMessage totalCashMessage;
	public CashMessage totalBallMessage;
	
	public Transform titleTrans;
	private bool shouldUpdate;
	
	public UISprite streakGlow;
	
	public ParticleSystem pfx;
	
	// Use this for initialization
	void Start () {
		
		if(_MatchGUIMgr==null){
			_MatchGUIMgr=FindObjectOfType(typeof(MatchGUIMgr)) as MatchGUIMgr;
		}
		
		// A draw counts as a loss and shows the losing buttons.
		if(MatchMgr.instance.matchScoreTeam1 > MatchMgr.instance.matchScoreTeam2){
			MatchWinButtons.SetActive(true);
			MatchLooseButtons.SetActive(false);
		}else{
			MatchWinButtons.SetActive(false);
			MatchLooseButtons.SetActive(true);
		}
		
		totalLabel.text=" x"+"0";
		ballLabel.text=" x"+"0";
		
		for(int i=0;i<6;i++){
			GameObject cardNew = Instantiate(card) as GameObject;
			cardNew.transform.parent=hook;
			// Each clone starts 500 units below its final row; for i = 2 the position is (1, 1 -
			// 500 - 80, 1) = (1, -579, 1).
			cardNew.transform.localPosition=Vector3.one+Vector3.down*500+	Vector3.down* (40*i);
			cardNew.transform.localScale=Vector3.one;
			bonusList[i]=cardNew.transform;
			MatchResultsCardBonuss[i]=cardNew.GetComponent<MatchResultsCardBonus>();
		}
		
		// The template is destroyed once it has been copied six times.
		Destroy(card);
	}
	
	
	public void Show(){
		StartCoroutine(ShowAfter());
	}
	
	IEnumerator ShowAfter () {
		
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		yield return new WaitForSeconds(1.2f);
		print("totalAmount"+totalAmount);

		for(int i=0;i<6;i++){
			// Row i rises to y = 1 - 40i after a 0.3i-second delay, so the last row starts at 1.5s
			// and lands at 1.9s; each landing calls that row's pop.
			HOTween.To(		bonusList[i]		,0.4f, 	new TweenParms().Prop("localPosition",  Vector3.one*1+Vector3.down* 40*i).Ease(EaseType.EaseInOutExpo).Delay(i*0.30f).OnComplete(MatchResultsCardBonuss[i].pop));
		}
		
		HOTween.To(		streakGlow			,0.5f, 	new TweenParms().Prop("color",  Color.white).Ease(EaseType.EaseInExpo).Delay(6*0.30f));
		
		// The counters wait 1.8s, until all six rows have started, then run for 1s.
		HOTween.To(		this				,1f, 	new TweenParms().Prop("tempBallFloat",  totalBallAmount).Ease(EaseType.EaseInExpo).Delay(6*0.30f));
		// OnStart and OnComplete switch shouldUpdate, so Update rewrites the labels only while
		// this tween runs.
		HOTween.To(		this				,1f, 	new TweenParms().Prop("tempFloat",  totalAmount).Ease(EaseType.EaseInExpo).Delay(6*0.30f).OnStart(StartUpdate).OnComplete(StopUpdate));
		
		yield return new WaitForSeconds(3.2f);
	}
	
	void StartUpdate(){
		shouldUpdate=true;
	}
	
	/// <summary>
	/// Writes the exact totals, because the rounded tween value may not show the final number.
	/// </summary>
	void StopUpdate(){
		shouldUpdate=false;
		ballLabel.text=" x"+totalBallAmount.ToString();
		totalLabel.text=" x"+totalAmount.ToString();
		
		totalCashMessage.Bank(1);
		totalBallMessage.Bank(1);
		
		pfx.Play();
		StartCoroutine(updateCashAfter());
	
	}
	
	IEnumerator updateCashAfter () {
		yield return new WaitForSeconds(1);
		if(_MatchGUIMgr.cashButton != null){
			// A nonzero goldenBallTotal turns on the last two flags of ChangeTotalCash.
			if(MatchMgr.instance.goldenBallTotal==0){
				_MatchGUIMgr.cashButton.ChangeTotalCash(true,true,false,false,1);
			}else{
				_MatchGUIMgr.cashButton.ChangeTotalCash(true,true,true,true,1);
			}
		}
	}
	
	
	
	
	// Update is called once per frame
	void Update () {
		if(shouldUpdate){
			totalLabel.text=" x"+(Mathf.RoundToInt(tempFloat)).ToString();
			ballLabel.text=" x"+((Mathf.RoundToInt(tempBallFloat))).ToString();
		}
	}
	
	public void Hide(){
		DDebugger.LogError("Hide");
		HOTween.To(		transform		,0.5f, 	new TweenParms().Prop("localPosition",  Vector3.right *1000).Ease(EaseType.EaseInExpo));
	}
	
	public void Reshow(){
		HOTween.To(		transform		,0.5f, 	new TweenParms().Prop("localPosition",  Vector3.zero).Ease(EaseType.EaseOutExpo));
	}
	
}
