/*
 * Drives an animated currency badge that shows coin and ball totals read from CashMgr.
 * ChangeTotalCash sizes the badge from the digit counts. It then builds one HOTween Sequence that
 * slides the badge in, fades sprites and labels, tweens the Cash and Balls fields to the new
 * totals and moves the icons. Update turns those fields into label text each frame. The sequence
 * is kept alive so Hide can play it backwards, and its first and last tweens set _state to Closed
 * or Open; the showCoins and showBalls flags persist through DData via SAVE and LOAD.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class CashButton : MonoBehaviour {
	#region Gloabl Vars
	/// <summary>
	/// Closed and Open are set by sequence callbacks; no code here assigns Moving.
	/// </summary>
	public enum state { Closed, Moving, Open };
	/// <summary>
	/// Last awakened instance, cleared in OnDestroy so static callers do not reach a destroyed
	/// object.
	/// </summary>
	public static CashButton instance;
	public float tempEnd;
	public UILabel cashLable;
	public float scaler = 1.4f;
	/// <summary>
	/// Cash and Balls are display values that HOTween tweens by property name toward the CashMgr
	/// totals; Update floors them into the labels.
	/// </summary>
	public float Cash;
	public float Balls;
	public state _state;
	/// <summary>
	/// Created by ChangeTotalCash with AutoKill off, so it survives completion and Hide can reverse
	/// it.
	/// </summary>
	private Sequence sequence;
	/// <summary>
	/// Start at -1 so the first Update with a total of 0 or more writes the labels.
	/// </summary>
	private int lastCashRounded = -1;
	private int lastBallsRounded = -1;
	public ParticleSystem pfx;
	public UIColorAnimator Glow;
	public Transform trans;
	public UILabel CashLabel;
	public UILabel CashLabelTemp;
	public Transform CashLabelTrans;
	public UILabel BallLabel;
	public UILabel BallLabelTemp;
	public Transform BallLabelTrans;
	public UISprite CoinSprite;
	public Transform CoinSpriteTrans;
	public UISprite BallSprite;
	public Transform BallSpriteTrans;
	public UISprite BallLabel_Glow;
	public Transform BallLabel_GlowTrans;
	public ParticleSystem BallLabel_PFX;
	public Transform BallLabel_PFXTrans;
	public ParticleSystem BallPFX;
	public Transform BallPFXTrans;
	public UISprite CoinLabel_Glow;
	public Transform CoinLabel_GlowTrans;
	public ParticleSystem CoinLabel_PFX;
	public Transform CoinLabel_PFXTrans;
	public ParticleSystem CoinPFX;
	public Transform CoinPFXTrans;
	public UISprite BoxSprite;
	public Transform BoxSpriteTrans;
	public Transform StoreButtonTrans;
	public bool showCoins;
	public bool showBalls;
	public bool pfxOn;
	#endregion Global Vars

	void OnDestroy(){
		instance = null;
	}

	/// <summary>
	/// Loads the saved flags, then blanks the labels, sprites and box and pushes the store button
	/// 64 units right, which is the starting state ChangeTotalCash animates from.
	/// </summary>
	void Awake(){
		instance = this;
		LOAD();
		CoinLabel_Glow.color = Color.black;
		BallLabel_Glow.color = Color.black;
		StoreButtonTrans.localPosition = Vector3.right * 64f;
		CoinPFX.loop = false;
		BallPFX.loop = false;
		CashLabel.color = Color.clear;
		CoinSprite.color = Color.clear;
		BoxSprite.color = Color.clear;
		
		BallLabel.color = Color.clear;
		BallSprite.color = Color.clear;
		// A positive ball balance forces the ball widgets on even if the saved flag was off.
		if(CashMgr.getTotalBalls()>0)
		{
			showBalls = true;
		}
		if(showBalls)
		{
			BallSpriteTrans.gameObject.SetActive(true);
			BallLabelTrans.gameObject.SetActive(true);
		}
		else
		{
			BallSpriteTrans.gameObject.SetActive(false);
			BallLabelTrans.gameObject.SetActive(false);
		}
		if(showCoins)
		{
			ChangeTotalCash(false,false,false,false,0f);
		}
	}

	/// <summary>
	/// Runs as OnComplete of the icon fade-ins; Awake turns looping off, so the effect loops only
	/// after the first reveal.
	/// </summary>
	void startCoinPFX(){
		CoinPFX.loop = true;
		CoinPFX.Play();
	}

	void startBallPFX(){
		BallPFX.loop = true;
		BallPFX.Play();
	}

	void setOpen(){
		_state = state.Open;
	}

	void setClosed(){
		_state = state.Closed;
	}

	public void Show () {
	}

	public void Show (int cash) {
	}

	public void Hide () {
		sequence.PlayBackwards();
	}

	/// <summary>
	/// Waits one frame at a time until a reversed sequence reaches Closed, then calls Show.
	/// </summary>
	IEnumerator ReShow () {
		while (_state != state.Closed)
			yield return null;
		Show();

	}

	public void updateInfo(){
	}
	
	/// <summary>
	/// Only rewrites label text when the floored value changes: Cash tweening from 10.2 to 10.9
	/// keeps "10" and writes nothing until it reaches 11.
	/// </summary>
	void Update () {
		
		int _cashRounded = Mathf.FloorToInt(Cash);
		
		if (lastCashRounded != _cashRounded) {
			cashLable.text = "" + _cashRounded;
			lastCashRounded = _cashRounded;
		}
		
		int _ballsRounded = Mathf.FloorToInt(Balls);
		
		if (lastBallsRounded != _ballsRounded) {
			BallLabel.text = "" + _ballsRounded;
			lastBallsRounded = _ballsRounded;
		}
	}

	/// <summary>
	/// Rebuilds and plays the whole reveal animation for the current CashMgr totals. CashUpdate
	/// with cashUp gives a white count-up with coin glow and particles, CashUpdate without cashUp
	/// flashes red and fades back to white, and neither gives a plain 0.5 s fade.
	/// </summary>
	public void ChangeTotalCash(bool CashUpdate, bool cashUp, bool BallsUpdate, bool BallsUp, float Delay){
		DDebugger.LogError("ChangeTotalCash ChangeTotalCash ChangeTotalCash");

			if(showBalls || CashMgr.getTotalBalls() > 0)
			{
				BallSpriteTrans.gameObject.SetActive(true);
				BallLabelTrans.gameObject.SetActive(true);
			}
			else
			{
				BallSpriteTrans.gameObject.SetActive(false);
				BallLabelTrans.gameObject.SetActive(false);
			}

			// Badge width is digit-based: the ball column, coin icon (40), ball offset (32) and
			// cash column add up to the box scale, and the same parts place the icons leftward.
			Vector3 _scale = Vector3.zero;
			float _size = 0f;
			
			float _sizeCoin = 40f;
			
			float _sizeBall = 0f;
			float _sizeBallOffsetPos = 0f;
			
			int	_ballsRounded = CashMgr.getTotalBalls();
		
			int	_cashRounded = CashMgr.getTotalCash();
		
			if(_ballsRounded > 0){
				showBalls = true;
			}
			if(showBalls)
			{
				_sizeBallOffsetPos = 32f;
				// Bounds are 9, 99, 999 and so on, so exactly 9 balls land in the 30 bracket. A
				// count of 999999999 or more matches nothing and keeps 0, giving 20 after the
				// padding below; 50 balls give 30 + 20 = 50.
				if(_ballsRounded < 9){
					_sizeBall = 20f;
				}else if(_ballsRounded < 99){
					_sizeBall = 30f;
				}else if(_ballsRounded < 999){
					_sizeBall = 40f;
				}else if(_ballsRounded < 9999){
					_sizeBall = 50f;
				}else if(_ballsRounded < 99999){
					_sizeBall = 60f;
				}else if(_ballsRounded < 999999){
					_sizeBall = 70f;
				}else if(_ballsRounded < 9999999){
					_sizeBall = 80f;
				}else if(_ballsRounded < 99999999){
					_sizeBall = 90f;
				}else if(_ballsRounded < 999999999){
					_sizeBall = 100f;
				}
				_sizeBall += 20f;
				
				// With 50 balls and 500 cash, size is 78 and box width is 78 + 40 + 50 + 32 = 200.
				// The coin sits at x -78, the ball label at -118, and the ball sprite and effect
				// at -(78 + 32 + 50) = -160.
				if(_cashRounded < 9){
					_size = 64f;
				}else if(_cashRounded < 99){
					_size = 64f;
				}else if(_cashRounded < 999){
					_size = 78f;
				}else if(_cashRounded < 9999){
					_size = 88f;
				}else if(_cashRounded < 99999){
					_size = 98f;
				}else if(_cashRounded < 999999){
					_size = 118f;
				}else if(_cashRounded < 9999999){
					_size = 128f;
				}else if(_cashRounded < 99999999){
					_size = 138f;
				}else if(_cashRounded < 999999999){
					_size = 148f;
				}
			}
			else
			{
				// Without balls, small cash uses 32 instead of 64, and _sizeBall and the offset
				// stay 0, so the box covers only cash plus coin.
				if(_cashRounded < 9){
					_size = 32f;
				}else if(_cashRounded < 99){
					_size = 32f;
				}else if(_cashRounded < 999){
					_size = 78f;
				}else if(_cashRounded < 9999){
					_size = 88f;
				}else if(_cashRounded < 99999){
					_size = 98f;
				}else if(_cashRounded < 999999){
					_size = 118f;
				}else if(_cashRounded < 9999999){
					_size = 128f;
				}else if(_cashRounded < 99999999){
					_size = 138f;
				}else if(_cashRounded < 999999999){
					_size = 148f;
				}
			}

			_scale = new Vector3(_size + _sizeCoin + _sizeBall + _sizeBallOffsetPos, 47f, 0f);
			Vector3 _posCoin = new Vector3(-_size, -21f, 0f);
			Vector3 _posBall = new Vector3(-(_size + _sizeCoin), -21f, 0f);
			Vector3 _posBallPFX = new Vector3(-(_size + _sizeBallOffsetPos + _sizeBall), -21f, 0f);
			
			// Killing the previous sequence stops its tweens from competing with the new ones over
			// the same properties.
			if (sequence != null)
				sequence.Kill();
			
			sequence = new Sequence(new SequenceParms().AutoKill(false));
			
			// A near-instant dummy tween on tempEnd anchors time zero: its OnStart calls
			// updateInfo, and its OnRewinded marks the badge Closed when Hide plays back to the
			// start.
			sequence.Insert(0f, HOTween.To(this, 0.01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo).OnStart(updateInfo).OnRewinded(setClosed)) );

			// Most tweens start at 0.05 s so they run together after the anchor; here the badge
			// slides its own transform to the origin.
			sequence.Insert(0.05f, HOTween.To(transform, 0.85f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo)) );
			sequence.Insert(0.05f, HOTween.To(BoxSprite, 0.75f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutExpo)) );
			sequence.Insert(0.05f, HOTween.To(BoxSpriteTrans, 0.75f, new TweenParms().Prop("localScale", _scale  ).Ease(EaseType.EaseInOutExpo)) );
			sequence.Insert(0.05f, HOTween.To(StoreButtonTrans, 0.75f, new TweenParms().Prop("localPosition", Vector3.zero  ).Ease(EaseType.EaseInOutExpo)) );
			
			if(cashUp && CashUpdate){
				sequence.Insert(0.05f, HOTween.To(CashLabel, 1.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));

				sequence.Insert(0.05f, HOTween.To(this, 1.5f, new TweenParms().Prop("Cash", (float)_cashRounded).Ease(EaseType.Linear)) );
				
				sequence.Insert(0.05f, HOTween.To(CoinLabel_Glow, 0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)) );
			}else if(!cashUp && CashUpdate){
				sequence.Insert(0.05f, HOTween.To(CashLabel, 0.3f, new TweenParms().Prop("color", Color.red).Ease(EaseType.Linear)));
				// Second half of the red flash: starting at 1.05 s it returns the label to white
				// over 1.3 s.
				sequence.Insert(1.05f, HOTween.To(CashLabel, 1.3f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));

				sequence.Insert(0.05f, HOTween.To(this, 1.5f, new TweenParms().Prop("Cash", (float)_cashRounded).Ease(EaseType.Linear)) );
				
				sequence.Insert(0.05f, HOTween.To(CoinLabel_Glow, 0.5f, new TweenParms().Prop("color", Color.red).Ease(EaseType.Linear)) );
			}else{
				sequence.Insert(0.05f, HOTween.To(CashLabel, 0.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));

				sequence.Insert(0.05f, HOTween.To(this, 0.5f, new TweenParms().Prop("Cash", (float)_cashRounded).Ease(EaseType.Linear)) );
			}
				
				
			sequence.Insert(0.05f, HOTween.To(this, 0.5f, new TweenParms().Prop("Balls", (float)_ballsRounded).Ease(EaseType.Linear)) );
			
			sequence.Insert(0.05f, HOTween.To(CoinSprite, 1.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear).OnComplete(startCoinPFX)) );
			
			// From 1.1 s the coin glow fades back to black over 2.5 s, ending whichever colour the
			// cash branch gave it.
			sequence.Insert(1.1f, HOTween.To(CoinLabel_Glow, 2.5f, new TweenParms().Prop("color", Color.black).Ease(EaseType.Linear)) );
			if(showBalls)
			{
				sequence.Insert(0.05f, HOTween.To(BallLabel, 1.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
			}
			if(showBalls)
			{
				sequence.Insert(0.05f, HOTween.To(BallSprite, 1.5f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear).OnComplete(startBallPFX)) );
			}

			// These particle bursts fire at once, outside the sequence timeline, so Hide does not
			// reverse them.
			if(showBalls && BallsUpdate){
				BallLabel_PFX.Play();
			}
			if(cashUp && CashUpdate){
				CoinLabel_PFX.Play();
			}
			
			sequence.Insert(0.05f, HOTween.To(BallLabelTrans, 0.75f, new TweenParms().Prop("localPosition", _posBall).Ease(EaseType.EaseInOutExpo)) );
			
			sequence.Insert(0.05f, HOTween.To(BallSpriteTrans, 0.75f, new TweenParms().Prop("localPosition", _posBallPFX).Ease(EaseType.EaseInOutExpo)) );
			
			sequence.Insert(0.05f, HOTween.To(CoinSpriteTrans, 0.75f, new TweenParms().Prop("localPosition", _posCoin).Ease(EaseType.EaseInOutExpo)) );
			if(showBalls)
			{
				sequence.Insert(0.05f, HOTween.To(BallPFXTrans, 0.75f, new TweenParms().Prop("localPosition", _posBallPFX).Ease(EaseType.EaseInOutExpo)) );
			}
			sequence.Insert(0.05f, HOTween.To(CoinPFXTrans, 0.75f, new TweenParms().Prop("localPosition", _posCoin).Ease(EaseType.EaseInOutExpo)) );
			
			if(showBalls)
			{
				// Ball glow turns orange over 1 s, then from 1.05 s fades back to black over 2.5
				// s.
				sequence.Insert(0.05f, HOTween.To(BallLabel_Glow, 1f, new TweenParms().Prop("color", new Color(1f,0.6f,0f,1f)).Ease(EaseType.Linear)) );
			}
			
			if(showBalls)
			{
				sequence.Insert(1.05f, HOTween.To(BallLabel_Glow, 2.5f, new TweenParms().Prop("color", Color.black).Ease(EaseType.Linear)) );
			}

			// Inserted at the current duration, so this last dummy tween runs after every other
			// tween and marks the badge Open.
			sequence.Insert(sequence.duration, HOTween.To(this, 0.1f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo).OnComplete(setOpen)) );

		sequence.Play();
	}
	

	void EffectStop () {
		pfxOn = false;
	}

	/// <summary>
	/// Flags are stored as 1 or 0; int2bool treats only 1 as true, so any other stored value loads
	/// as false.
	/// </summary>
	public void SAVE(){
		DData.SetInt("showCoins", bool2int(showCoins));
		DData.SetInt("showBalls", bool2int(showBalls));
	}

	public void LOAD(){
		showCoins = int2bool(DData.GetInt("showCoins"));
		showBalls = int2bool(DData.GetInt("showBalls"));
	}

	int bool2int(bool _bool){
		int _int = 0;
		if(_bool == true){
			_int = 1;
		}
		return _int;
	}

	bool int2bool(int _int){
		bool _bool = false;
		if(_int == 1){
			_bool = true;
		}
		return _bool;
	}
}
