/*
 * CarOverrider holds one car's AI flag, type and spec. In Awake, SettingsOverride removes itself
 * if an object tagged LoadingScreen exists. Otherwise, if a Challenge is in the scene, it copies
 * that challenge's car and match setup into the static CarSetupSettings and MatchSettings.
 * OverrideCarSettings always writes car 1's type, and writes the AI flags and car 2's type only
 * when Awake found no challenge.
 */
using UnityEngine;

[System.Serializable]
public class CarOverrider
{
    public enum CarType
    {
        /// <summary>
        /// These numbers are stored as ints in CarSetupSettings; Bug through Coupe take the
        /// implicit values 6 to 9.
        /// </summary>
        None = -1,
        Rally = 0,
        Limp = 1,
        Buggy = 2,
        Muscle = 3,
        HotRod = 4,
        Monster = 5,
        Bug,
        Van,
        Truck,
        Coupe
    }

    public enum CarSpec
    {
        Base_Spec = -1,
        F_Spec = 0,
        E_Spec = 1,
        D_Spec = 2,
        C_Spec = 3,
        B_Spec = 4,
        A_Spec = 5,
    }

    public bool UseAICar;
    public CarType Type;
    public CarSpec Spec;
}

public class SettingsOverride : MonoBehaviour
{

    public Challenge _challenge;
    public CarOverrider Car1;
    public CarOverrider Car2;
    

    public float UpgradeAmount = 1;
    public float UpgradeAmount2 = 1;

	// Use this for initialization
	void Awake ()
    {
        GameObject gameObject2 = GameObject.FindGameObjectWithTag("LoadingScreen");
        if (gameObject2)
        {
            // Destroy takes effect at the end of the frame, so disabling and returning stop any
            // further work this frame.
            enabled = false;
            Destroy(base.gameObject);

            return;
        }
        Challenge[] Challenges = (Challenge[])(FindObjectsOfType(typeof(Challenge)));

        if (Challenges.Length > 0)
        {
            // If several challenges exist, only the one at index 0 is used.
            _challenge = Challenges[0];
            DDebugger.LogWarning("Using SettingsOverride");
            MatchSettings.requiresMatchBall = false;
            // Without an AI opponent, car 2's type becomes -1 and car 1's spec comes from
            // Car1.Spec. With an AI opponent, car 2's type comes from the challenge and its spec
            // from Car2.Spec.
            if (!_challenge._AICar.UseAICar)
            {
				CarSetupSettings.car2_Type = -1;
                CarSetupSettings.car2_AI = false;
                CarSetupSettings.car1_OverrideSpec = true;
                CarSetupSettings.car1_Spec = (int)Car1.Spec;
            }
            else
            {
                CarSetupSettings.car2_Type = _challenge._AICar.CarType;
                CarSetupSettings.car2_AI = true;
                CarSetupSettings.car2_OverrideSpec = true;
                CarSetupSettings.car2_Spec = (int)Car2.Spec;
            }
            // Mode 4 sets the team names and turns the match ball back on after it was cleared
            // above.
            if(_challenge.getChallengeMode() == 4)
            {
                MatchSettings.team1Name = "P1";
                MatchSettings.team2Name = "CPU";
                MatchSettings.requiresMatchBall = true;
            }
            MatchSettings.MatchType = _challenge.getChallengeMode();

        }
	}

    public void OverrideCarSettings()
    {
        CarSetupSettings.car1_Type = (int)Car1.Type;
        // When a challenge was found, the method stops here so the car 2 values set in Awake stay
        // as they are.
        if (_challenge != null)
        {
            return;
        }
        CarSetupSettings.car1_AI = Car1.UseAICar;
        CarSetupSettings.car2_AI = Car2.UseAICar;
        CarSetupSettings.car2_Type = (int)Car2.Type;
        
    }

}
