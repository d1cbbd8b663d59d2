/*
 * Runs one tournament tab and its buttons. While shouldCheck is set, Update compares the tab's x
 * with its grandparent's and hides the tab's contents when far away. Otherwise it loads the tab's
 * picture once and offsets the lower tab and title by that distance. OpenInfo toggles an info
 * panel, and OpenTournament checks the current car's spec before selecting the tournament. Both
 * OpenTournament and Hide slide the tab away and destroy it when done.
 */
using UnityEngine;
using Holoville.HOTween;

public class TournamentTab : MonoBehaviour 
{
	public Tournament _Tournament;
	
	public UITexture mainTexture;
	public Transform lowerTab;
	public UIPanel lowerTabPanel;
	
	public UILabel Title;
	public Transform TitleTrans;
	
	public UILabel TournamentInfo;
	public Transform InfoTrans;
	public GameObject InfoButton;
	
	public UILabel unlockLabel;
	public UILabel cashLabel;

	public UILabel matchesLabel;
	public UILabel matchTime;

	public UISprite specSprite;
	
	public Camera GUICamera;

	public Transform thisTrans;
	public GameObject Things;
	
	public Transform MainTrans;
	public Transform TrophyTrans;
	public Transform TrophyHook;
	
	public BoxCollider mainCollider;
	public UISprite shadow;

	public GameObject starGO;
	public UISprite star;
	public Transform starHook;
	public UITable starTable;
	
	public UILabel dateLabel;
	
	public bool unlocked;
	
	public MenuButton mainButton;
	
	public string textureName;
	
	public GameObject[] DontNeedOnLastTab;
	
	/// <summary>
	/// Eases from 0 to 1 over times 0 to 1 with tangents of 3 at both ends; at 0.5 it gives 0.5.
	/// </summary>
	public AnimationCurve Curve = new AnimationCurve(new Keyframe[]
	{
            new Keyframe(0, 0.0f, 0.0f, 3.0f),
            new Keyframe(1, 1.0f, 3.0f, 0.0f)
	});

	public bool shouldCheck;
	
	
	public bool textureLoaded;
	
	public Transform TournamentsTabsTrans;

	
	void Start()
	{
		thisTrans = transform;
		TournamentsTabsTrans = transform.parent.parent;
		
		if(AtlasLoader.iPadRetina)
		{
		}
	}
	
	Sequence InfoSequence;
	bool infoOpen;
	Sequence TournamentSequence;
	Sequence HideSequence;
	
	void Update()
	{
		if(shouldCheck)
		{
			// World-space horizontal offset from TournamentsTabsTrans; scalar becomes its absolute
			// value while scalar2 keeps the sign for the title's direction.
			float scalar = TournamentsTabsTrans.position.x - thisTrans.position.x;
			
			float scalar2 = scalar;
			
			if(scalar < 0)
			{
				scalar *= -1;
			}
						
			if(scalar > 4.3f)
			{
				Things.SetActive(false);
			}
			else
			{
				if(!textureLoaded)
					LoadTexture();
				Things.SetActive(true);
				
				// Example at an offset of 0.5: Curve gives 0.5, so the lower tab rises to 50 * 0.5
				// * 0.5 = 12.5 and the title shifts 80 * 0.5 * 0.5 = 20, its sign following
				// scalar2.
				lowerTab.localPosition = Vector3.up * ((40 + 10) * scalar * Curve.Evaluate(scalar));
				
				TitleTrans.localPosition = Vector3.right * ((40 + 40) * scalar2 * Curve.Evaluate(scalar));
				
				// The lower tab's panel is hidden once the tab rises above 68.
				if(lowerTab.localPosition.y > 40 + 28)
				{
					lowerTabPanel.alpha = 0;
				}
				else
				{
					lowerTabPanel.alpha = 1;
				}
				
			}
		}
	}
	
	void LoadTexture()
	{
		// Set first so the texture is loaded only once, on the first frame the tab comes within
		// range.
		textureLoaded = true;
		string textureString = string.Empty;
		
		textureString = "GUIExtras/" + textureName;
		mainTexture.mainTexture = Resources.Load(textureString) as Texture2D;
	}
	
	void OpenInfo()
	{
		// Killing any running info animation lets a quick second click reverse it from its current
		// position.
		if(InfoSequence != null)
			InfoSequence.Kill();
		
		
		InfoSequence = new Sequence(new SequenceParms().AutoKill(true));
		
		if(infoOpen)
		{
			infoOpen = false;
			InfoSequence.Insert(0.1f ,HOTween.To(InfoTrans, 0.6f, new TweenParms().Prop("localPosition", new Vector3(532, 0, 0)).Ease(EaseType.EaseInQuad)));
					
			// Only unlocked tabs darken or brighten their picture.
			if(unlocked)
				InfoSequence.Insert(0 ,HOTween.To(mainTexture, 0.4f, new TweenParms().Prop("color", Color.black).Ease(EaseType.Linear)));
		}
		else
		{
			infoOpen = true;
			InfoSequence.Insert(0.1f ,HOTween.To(InfoTrans, 0.6f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInQuad)));
			
			if(unlocked)
				InfoSequence.Insert(0 ,HOTween.To(mainTexture, 0.4f, new TweenParms().Prop("color", Color.white).Ease(EaseType.Linear)));
		}
		InfoSequence.Play();
	}
	
	void OpenTournament()
	{
		DDebugger.LogError("start tour");
		DData.SetInt("matchCon", 0);
		
		int currentSpec = UpgradeMgr.instance.Cars[TournamentGarageMgr.instance.currentCarNumber].getSpec();

		// Specs F to S map to 0 to 6; a spec not listed keeps 99. For example, a B_Spec tournament
		// needs 4, so a car at spec 3 is refused.
		int reqSpec = 99;
		switch(_Tournament.spec)
		{
			case UpgradeCarNode.Spec.F_Spec:
				reqSpec = 0;
				break;
			case UpgradeCarNode.Spec.E_Spec:
				reqSpec = 1;
				break;
			case UpgradeCarNode.Spec.D_Spec:
				reqSpec = 2;
				break;
			case UpgradeCarNode.Spec.C_Spec:
				reqSpec = 3;
				break;
			case UpgradeCarNode.Spec.B_Spec:
				reqSpec = 4;
				break;
			case UpgradeCarNode.Spec.A_Spec:
				reqSpec = 5;
				break;
			case UpgradeCarNode.Spec.S_Spec:
				reqSpec = 6;
				break;
		}
		if(currentSpec < reqSpec)
		{
			
			DDebugger.LogError("Upgrade Car currentSpec = " + currentSpec + " - required = " + reqSpec);
			
			// If even the car's maximum spec is below the requirement, the maxed message is shown
			// instead of the upgrade one.
			if(UpgradeMgr.instance.Cars[TournamentGarageMgr.instance.currentCarNumber].getMaxSpec() < reqSpec)
				TournamentGarageMgr.instance._MultiMessage.Show(CareerMgr.instance.TOURNAMENT_UPGRADE_CAR_MAXED, 0);
			else
				TournamentGarageMgr.instance._MultiMessage.Show(CareerMgr.instance.TOURNAMENT_UPGRADE_CAR, 0);
			return;
		}
		
		TournamentMgr.instance.SelectTournament(_Tournament);
		
		// Disabling the collider blocks further clicks while the tab slides away and is destroyed.
		mainCollider.enabled = false;
		
		TournamentSequence = new Sequence(new SequenceParms().AutoKill(true));
		
		TournamentSequence.Insert(0.01f ,HOTween.To(MainTrans, 0.6f, new TweenParms().Prop("localPosition", new Vector3(-900, 0, 0)).Ease(EaseType.EaseOutBack)));
		TournamentSequence.Insert(0.01f ,HOTween.To(TrophyTrans, 0.6f, new TweenParms().Prop("localPosition", new Vector3(900, 0, 0)).Ease(EaseType.EaseOutBack).OnComplete(HideDone)));
		TournamentSequence.Play();
	}
	
	public void Hide(bool left)
	{
		mainCollider.enabled = false;
		HideSequence = new Sequence(new SequenceParms().AutoKill(true));
		// Both parts slide the same way, off to the left or the right, and HideDone destroys the
		// tab after 0.41s.
		if(left)
		{
			HideSequence.Insert(0.01f ,HOTween.To(MainTrans, 0.4f, new TweenParms().Prop("localPosition", new Vector3(-900, 0, 0)).Ease(EaseType.EaseOutBack)));
			HideSequence.Insert(0.01f ,HOTween.To(TrophyTrans, 0.4f, new TweenParms().Prop("localPosition", new Vector3(-900, 0, 0)).Ease(EaseType.EaseOutBack).OnComplete(HideDone)));
		}
		else
		{
			HideSequence.Insert(0.01f ,HOTween.To(MainTrans, 0.4f, new TweenParms().Prop("localPosition", new Vector3(900, 0, 0)).Ease(EaseType.EaseOutBack)));
			HideSequence.Insert(0.01f ,HOTween.To(TrophyTrans, 0.4f, new TweenParms().Prop("localPosition", new Vector3(900, 0, 0)).Ease(EaseType.EaseOutBack).OnComplete(HideDone)));
		}

		HideSequence.Play();
	}
	
	void HideDone()
	{
		// Stops Update's layout work before the object is destroyed.
		shouldCheck = false;
		Destroy(gameObject);
	}
	
	public void SetLast()
	{
		for(int i = 0; i < DontNeedOnLastTab.Length; i++)
		{
			DontNeedOnLastTab[i].SetActive(false);
		}
	}
	
	public GameObject trophyGo;
	
	void OnDestroy()
	{
		if(trophyGo)
		{
			// The trophy's material is destroyed along with the tab so it is not left behind.
			Destroy(trophyGo.renderer.material);
		}
	}
}
