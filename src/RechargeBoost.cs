/*
 * While its tutorial set is active, refills the player's boost one second after BoostGauge reports
 * empty. The refill sets MatchSettings.player1BoostCount to 3, reloads the gauge and zeroes the
 * car's BoostInput.boostCount.
 */
using UnityEngine;
using System.Collections;

public class RechargeBoost : MonoBehaviour {
    public TutorialSet tutSet;

    bool reloading;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (!tutSet._active) return;
        if (BoostGauge.instance.boostEmpty && !reloading)
        {
            // The reloading flag, together with clearing boostEmpty at the start of reload, keeps
            // more than one refill from starting for the same empty gauge.
            reloading = true;
            StartCoroutine(reload());
        }
	}


    IEnumerator reload ()
    {


        BoostGauge.instance.boostEmpty = false;
        DDebugger.LogError("Recharge");
        yield return new WaitForSeconds(1);
        reloading = false;
        MatchSettings.player1BoostCount = 3;
        BoostGauge.instance.Reload();
        tutSet._TutorialMgr.PlayersCar.GetComponent<BoostInput>().boostCount = 0;
    }
}
