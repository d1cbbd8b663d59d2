/*
 * Shows player one's boost charges as a row of BoostNode pips, with a ring sprite for recharge
 * progress and a glow sprite that brightens near full. BoostInput writes CoolDown, boostEmpty and
 * fireNode, and Update turns them into ring fill, glow and one spent pip. Show and Hide slide the
 * gauge in and out with one HOTween sequence, killing any running one first.
 */
using UnityEngine;
using Holoville.HOTween;

public class BoostGauge : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and read by BoostInput's Start, which Unity runs after Awake, so the gauge must
	/// be in the scene when it loads.
	/// </summary>
	public static BoostGauge instance;
	
	Transform thisTrans;
	public BoostNode[] nodes;
	
	public UISprite RingSprite;
	public UISprite glowSprite;
	
	Sequence sequence;
	public bool fireNode;
	
	public float CoolDown;
	
	/// <summary>
	/// Once true, Update stops copying CoolDown, which leaves the ring at the 0 that BoostInput
	/// set.
	/// </summary>
	public bool boostEmpty=false;
	
	void OnDestroy ()
	{
		instance = null;	
	}
	
	void Awake ()
	{
		instance = this;	
	}
	
	/// <summary>
	/// Lays the pips out with a fixed cap of three. Slots 0 to 2 are full size and lit below
	/// player1BoostCount, and later slots shrink and hide. With a count of 2, slots 0 and 1 are lit
	/// and ready, and slot 2 is full size but empty.
	/// </summary>
	public void Reload ()
	{
		for(int i=0;i<nodes.Length;i++)
		{
			if(i>=3)
			{
				nodes[i].BGTrans.localScale = new Vector3(12f,13.5f,0);
				nodes[i].Node.alpha = 0f;
				nodes[i].NodeTrans.localScale = Vector3.one * 14f;
				
			}
			else
			{
				// boost amount
				if(i<MatchSettings.player1BoostCount)
				{
					nodes[i].BGTrans.localScale = new Vector3(16f,18f,0);
					nodes[i].Node.alpha = 1f;
					nodes[i].NodeTrans.localScale = new Vector3(16f,16f,0);	
					
					nodes[i].ready = true;
				}
				else
				{
					nodes[i].BGTrans.localScale = new Vector3(16f,18f,0);
					nodes[i].Node.alpha = 0f;
					nodes[i].NodeTrans.localScale = new Vector3(16f,16f,0);	
					nodes[i].ready = false;
				}
			}
		}
	}	
	
	void Start ()
	{
		
		// With one of each purchase the limit is 3 + 1 + 2 = 6 slots.
		MatchSettings.player1BoostMax = 3; 
		
		if(Unibiller.GetPurchaseCount("com.nordefen.SoccerRally2.Boost1")>0)
		{
			DDebugger.LogError("BOOST");
			MatchSettings.player1BoostMax++;
		}
			
		if(Unibiller.GetPurchaseCount("com.nordefen.SoccerRally2.Boost2")>0)
		{
			DDebugger.LogError("BOOST 2");
			MatchSettings.player1BoostMax++;
			MatchSettings.player1BoostMax++;
		}
		
		
		thisTrans = transform;
		// Parked below its rest point; Show tweens it back to zero and Hide returns it here.
		thisTrans.localPosition = Vector3.down * 180f;
		
		for(int i=0;i<nodes.Length;i++)
		{
			// Same layout as Reload, but capped at the purchased limit instead of three.
			if(i>=MatchSettings.player1BoostMax)
			{
				nodes[i].BGTrans.localScale = new Vector3(12f,13.5f,0);
				nodes[i].Node.alpha = 0f;
				nodes[i].NodeTrans.localScale = Vector3.one * 14f;
				
			}
			else
			{
				// boost amount
				if(i<MatchSettings.player1BoostCount)
				{
					nodes[i].BGTrans.localScale = new Vector3(16f,18f,0);
					nodes[i].Node.alpha = 1f;
					nodes[i].NodeTrans.localScale = new Vector3(16f,16f,0);	
					
					nodes[i].ready = true;
				}
				else
				{
					nodes[i].BGTrans.localScale = new Vector3(16f,18f,0);
					nodes[i].Node.alpha = 0f;
					nodes[i].NodeTrans.localScale = new Vector3(16f,16f,0);	
					nodes[i].ready = false;
				}
			}
		}
		
	}
	
	
	/// <summary>
	/// Skipped in head-to-head mode or before career stage 10; otherwise it waits 2 seconds, then
	/// slides in for 1 second with an overshooting ease.
	/// </summary>
	public void Show ()
	{
		
		if(DData.GetInt("H2HMode")==1) // h2h mode? force disable
		return;
		
		if(DData.GetInt("careerStage")<10)
		return;
		
		if(sequence!=null)sequence.Kill();
		sequence = new Sequence(new SequenceParms().AutoKill(true));
		sequence.Insert(2f,HOTween.To(thisTrans,1f,new TweenParms().Prop("localPosition",Vector3.zero).Ease(EaseType.EaseOutBack)));
        sequence.Play();
	}
	
	
	/// <summary>
	/// Same slide with a delay chosen by the caller and no career-stage check.
	/// </summary>
	public void Show (float delay)
	{
		
		if(DData.GetInt("H2HMode")==1) // h2h mode? force disable
		return;
		
		
		if(sequence!=null)sequence.Kill();
		sequence = new Sequence(new SequenceParms().AutoKill(true));
		sequence.Insert(delay,HOTween.To(thisTrans,1f,new TweenParms().Prop("localPosition",Vector3.zero).Ease(EaseType.EaseOutBack)));
        sequence.Play();
	}
	
	
	
	public void Hide ()
	{
		if(sequence!=null)sequence.Kill();
		
		sequence = new Sequence(new SequenceParms().AutoKill(true));
		if(sequence!=null)sequence.Kill();
		sequence = new Sequence(new SequenceParms().AutoKill(true));
		sequence.Insert(0,HOTween.To(thisTrans,.5f,new TweenParms().Prop("localPosition",Vector3.down * 180f).Ease(EaseType.EaseInBack)));
        sequence.Play();
	}
	
	
	void Update ()
	{
		// BAR
		
		if(!boostEmpty)
		{
			float T = CoolDown;
			RingSprite.fillAmount = CoolDown;
			
			// PREVENT JITTERING
		
			if(Mathf.Abs(T-RingSprite.fillAmount)>0.05f)
			{
				RingSprite.fillAmount = T;
			}
		}
		
		
		// GLOW
		// RELATIVE TO FILL AMOUNT
		
		
		float T01; 
		
		// The glow only builds once the ring passes 90 percent; below that it drops to zero.
		if(RingSprite.fillAmount>0.9f)
		{
			T01 =  Mathf.Lerp(glowSprite.alpha ,RingSprite.fillAmount,Time.deltaTime*10f);
		}
		else
		{
			T01 = 0f;
		}
		
		
		
		// Only changes above 0.05 are written. At 60 fps each lerp step is a sixth of the gap, so
		// the glow stops growing once the gap falls under about 0.3.
		if(Mathf.Abs(T01-glowSprite.alpha)>0.05f)
		{
			glowSprite.alpha = T01;
		}
		
		
		// ACTIVATE PARTICLES
		
		if(fireNode)
		{
			fireNode = false;
			// Scans from the last slot down, so pips empty from the highest ready index, one per
			// fireNode.
			for(int i=nodes.Length-1;i>=0;i--)
			{
				if(nodes[i].ready)
				{
					nodes[i].Node.alpha = 0f;
					nodes[i].PFX.Play();
					nodes[i].NodeTrans.localScale = Vector3.one * 14f;
					nodes[i].ready = false;
					break;
				}
			}
		}
	}
	
	
	
}
