/*
 * Each FixedUpdate, places a particle follower one wheel radius below its wheel's position and
 * sets every particle system's emission rate. A system emits its pfxsRates entry only when the
 * wheel is on the ground, its slip exceeds slipLimit, and the match state is inPlay, OverTime or
 * TutorialSwitch; otherwise the rate becomes zero. With onlyWhenBoosting set, the car must also be
 * boosting with a boost timer of at most 0.8. PFX_Mgr assigns the wheel and inputs.
 */
using UnityEngine;

public class PFX_SkidmarkFollow : MonoBehaviour {

	public bool _Enabled;
	public Wheel wheel;
	public float targetEmit = 6;
	public float slipLimit = 1;
	public Transform targetTrans;
	Transform thisTrans;
	
	public int[] pfxsRates;
	public ParticleSystem[] pfxs;
	public Color[] pfxsColors;

	public bool onlyWhenBoosting;

	public CarInput _CarInput;
	public BoostInput _BoostInput;
	// Use this for initialization
	void Start () 
	{
		thisTrans = transform;
		GameObject matchMgr = GameObject.FindGameObjectWithTag("MatchMgr");
		// pfxsColors is filled index by index from pfxs, and pfxsRates is read with the same
		// index, so it needs at least as many entries as pfxs.
		pfxsColors = new Color[pfxs.Length];
		for(int i=0;i<pfxs.Length;i++)
		{
			pfxsColors[i] = pfxs[i].startColor;
		}
	}

	void FixedUpdate()
	{
		if (MatchMgr.instance && _Enabled)
		{
			thisTrans.position = wheel.pos + Vector3.down * wheel.radius;

			for(int i=0;i<pfxs.Length;i++)
			{
				if (onlyWhenBoosting)
				{
					if (_BoostInput.boosting)
					{
						if (_BoostInput.timer > 0.8f)
						{
							pfxs[i].emissionRate = 0;
							continue;
						}
					}else
					{
						pfxs[i].emissionRate = 0;
						continue;
					}
				}

				if (wheel.onGroundDown)
				{
					if (wheel.slipVelo > slipLimit)
					{

						pfxs[i].emissionRate = pfxsRates[i];
						
						if (MatchMgr.instance._state != MatchMgr.GameStateID.inPlay
						    && MatchMgr.instance._state != MatchMgr.GameStateID.OverTime
						    && MatchMgr.instance._state != MatchMgr.GameStateID.TutorialSwitch)
						{
							pfxs[i].emissionRate = 0;
						}
						
					}else 
					{
						pfxs[i].emissionRate = 0;
						
					}
					
				}


				//====off if !onGround
				if (!wheel.onGroundDown)
				{

					pfxs[i].emissionRate = 0;

				}
			}
		}
	}

}
