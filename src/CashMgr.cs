/*
 * Static wrapper over Unibiller currency balances, with "silver" as cash and "gold" as balls.
 * Every public call first refreshes cashTotal and ballTotal from the balances. Calls that change a
 * balance also update StatsTracker counters, then credit or debit the matching currency.
 */
using UnityEngine;

public class CashMgr : MonoBehaviour {
	
	public static int cashTotal = 0;
	public static int ballTotal = 0;
	
	public static int cashSpent = 0;
	public static int cashViaIAP = 0;
	
	public UILabel cashLable;
	public UIColorAnimator cashLableAnimator;
	
	void Start () {
		LOAD();
	}
	
	void Update () {
		
	}
	/// <summary>
	/// Stats record the amount before doubling; if the doubler product has been bought at least
	/// once, the credited amount is twice that, so 50 earned credits 100.
	/// </summary>
	public static void addCash(int moreCash, bool viaIAP){
			LOAD ();
			StatsTracker.CashEarnt += moreCash;
		    DDebugger.Log(moreCash);
		    
		    if( Unibiller.GetPurchaseCount("com.nordefen.SoccerRally2.coindoubler") > 0)
		    {
		    	moreCash = moreCash*2;
		    }
		    
		    Unibiller.CreditBalance("silver", moreCash);
			print ("CASH ADDED = " + moreCash);

			SAVE();		
	}

	public static void addBall(int moreBall, bool viaIAP){
		LOAD ();
		StatsTracker.BallsEarnt += moreBall;
		Unibiller.CreditBalance("gold", moreBall);
		print ("Ball ADDED = " + moreBall);

		ballTotal += moreBall;

		SAVE();		
	}
	
	public static void spendCash(int amount){
			LOAD ();
			StatsTracker.CashSpent += amount;
			Unibiller.DebitBalance("silver", amount);
			
			SAVE();		
	}

	public static void spendBalls(int amount){
		LOAD ();
		StatsTracker.BallsSpent += amount;
		Unibiller.DebitBalance("gold", amount);
		
		SAVE();	
	}
					
	/// <summary>
	/// Reads the live balance on each call, so the static fields only mirror Unibiller.
	/// </summary>
	public static int getTotalCash(){
			LOAD ();
			return cashTotal;			
	}
	
	public static int getTotalBalls(){
		LOAD ();
		return ballTotal;			
	}
		
	private static void SAVE(){
	}
	
	
	/// <summary>
	/// Casting the balances to int drops any fractional part.
	/// </summary>
	private static void LOAD(){
		ballTotal = (int)Unibiller.GetCurrencyBalance("gold");
		cashTotal = (int)Unibiller.GetCurrencyBalance("silver");
	}
	
	public static float cashMultiplier(){
	return 1f;
	}
}
