using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;

public class DevInfoButton : MonoBehaviour {
	
	public static DevInfoButton instance;

public float tempEnd;
	
public state _state = state.Closed;
	
private Sequence sequence;

public UILabel devLabel;
public UILabel titleLabel;
public UITexture icon_Texture;

	
public string URL = string.Empty;
public string URLAndroid = string.Empty;
	
public string TitleString;
public string devString;
public string textureName;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy(){
		instance = null;
	}

	// Use this for initialization
	void Start () {
		
		sequence = new Sequence( new SequenceParms().AutoKill(false));
		
		transform.localPosition = Vector3.right*500;
		
		sequence.Insert( 0.0f, HOTween.To (this, 0.01f, new TweenParms().Prop("tempEnd",1).Ease (EaseType.EaseInOutCirc ).OnStart(updateInfo).OnRewinded(setClosed)));
		sequence.Insert(0.0f, HOTween.To( transform, 0.55f, new TweenParms().Prop ("localPosition", Vector3.zero).Ease (EaseType.EaseInOutCirc)));
		sequence.Insert( sequence.duration, HOTween.To (this, 0.01f, new TweenParms().Prop("tempEnd",1).Ease (EaseType.EaseInOutCirc ).OnComplete(setOpen)));

	}

	void setOpen()
	{

		_state = state.Open;
	}
	
	void setClosed()
	{

		_state = state.Closed;
	}
	
	public void Show()
	{
		DDebugger.LogError("dev SHOW" );

		if( _state == state.Closed )
		{
			
			_state = state.Moving;
			sequence.PlayForward();
		}
		
		if( _state == state.Open )
		{
			_state = state.Moving;
			Hide();
			StartCoroutine(ReShow());

		}

	}
	
	public void Hide()
	{
		sequence.PlayBackwards();
	}
	
	IEnumerator ReShow()
	{
		while( _state != state.Closed )
		{
			yield return null;
		}
		
		updateInfo();
		
		Show();
	}

	public void updateInfo()
	{


		switch(devString)
		{
		case "AikoIsland":
			devLabel.text = "IceFlame";
			URL = "https://itunes.apple.com/gb/app/aiko-island-hd/id441127151?mt=8";
			URLAndroid = "http://www.aikoisland.com";
			break;
		case "Badlands":
			devLabel.text = "Frogmind";
			URL = "https://itunes.apple.com/gb/app/badland/id535176909?mt=8";
			URLAndroid = "market://details?id=com.frogmind.badland";
			break;
		case "BlastAWay":
			devLabel.text = "Illusion Labs";
			URL = "https://itunes.apple.com/gb/app/blast-a-way/id547174523?mt=8";
			URLAndroid = "http://www.blast-a-way.com";
			break;
		case "FistOfAwesome":
			devLabel.text = "I Fight Bears";
			URL = "https://itunes.apple.com/gb/app/fist-of-awesome/id701415127";
			URLAndroid = "market://details?id=com.ifightbears.fistofawesome";
			break;
		case "IceFlame":
			devLabel.text = "IceFlame";
			URL = "https://itunes.apple.com/gb/artist/iceflame-ltd/id441125720";
			URLAndroid = "http://www.iceflame.com";
			break;
		case "Incident":
			devLabel.text = "Big Bucket Software";
			URL = "https://itunes.apple.com/gb/app/the-incident/id385533456?mt=8";
			URLAndroid = "http://bigbucketsoftware.com/theincident/";
			break;
		case "JackLumber":
			devLabel.text = "Owlchemy Labs";
			URL = "https://itunes.apple.com/gb/app/jack-lumber/id547246359?mt=8";
			URLAndroid = "http://www.iceflame.com";
			break;
		case "MikeyShorts":
			devLabel.text = "BeaverTap Games";
			URL = "https://itunes.apple.com/gb/app/mikey-hooks/id590500000?mt=8";
			URLAndroid = "market://details?id=com.noodlecake.mikeyhooks";
			break;
		case "PocketPlanes":
			devLabel.text = "NimbleBit";
			URL = "https://itunes.apple.com/gb/app/pocket-planes/id491994942?mt=8";
			URLAndroid = "market://details?id=com.mobage.ww.a987.PocketPlanes_Android";
			break;
		case "PunchQuest":
			devLabel.text = "RocketCat Games";
			URL = "https://itunes.apple.com/gb/app/punch-quest/id554223561?mt=8";
			URLAndroid = "market://details?id=com.noodlecake.punchquest";
			break;
		case "RidiculousFishing":
			devLabel.text = "Vlambeer";
			URL = "https://itunes.apple.com/gb/app/ridiculous-fishing-tale-redemption/id601831815?mt=8";
			URLAndroid = "market://details?id=com.vlambeer.RidiculousFishing";
			break;
		case "WorldOfGoo":
			devLabel.text = "2D Boy";
			URL = "https://itunes.apple.com/gb/app/world-of-goo-hd/id401301276?mt=8";
			URLAndroid = "market://details?id=com.twodboy.worldofgoofull";
			break;
		case "ZombieGunship":
			devLabel.text = "Limbic Software";
			URL = "https://itunes.apple.com/gb/app/zombie-gunship/id435797419?mt=8";
			URLAndroid = "market://details?id=com.limbic.ac130";
			break;
		case "IntoTheDead":
			devLabel.text = "PikPok";
			URL = "https://itunes.apple.com/gb/app/zombie-gunship/id535609266?mt=8";
			URLAndroid = "market://details?id=com.sidheinteractive.sif.DR";
			break;
			
		}

		titleLabel.text = TitleString;

		string _path=string.Empty;

		_path = "GUIExtras/DevIcons/Icon_" + textureName;
		 
		DDebugger.Log( "textureString " + _path );
		
		icon_Texture.mainTexture = Resources.Load(_path)as Texture2D;
	}

	public void Press(){
		DDebugger.LogError("Pressed");
		Tracker.TimedEvent("Dev Link - " + devString );
#if UNITY_EDITOR
		Application.OpenURL(URLAndroid);
#elif UNITY_ANDROID
		Application.OpenURL(URLAndroid);
#elif UNITY_IPHONE
		Application.OpenURL(URL);
#else
		Application.OpenURL(URLAndroid);
#endif
	}

	public enum state
	{
		Closed = 0 ,
		Moving = 1,
		Open = 2,
		
	}
}
