/*
 * Runs a tutorial level as an ordered list of TutorialSet stages indexed by currentStage, which
 * the coroutines here share. After a short delayed start it finds the camera, GUI, match and input
 * managers, places the player's car at the first stage's spawn and waits for the intro camera
 * before starting stage 0. Stages report through Pass and Fail. Fail resets and relights the
 * current stage; Pass advances the index and sets up the next stage or, past the last, shows the
 * final pass message, saves and loads another scene.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;


public class TutorialMgr : MonoBehaviour
{

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it refers to this manager only while this object
    /// exists.
    /// </summary>
    public static TutorialMgr instance;
    public TutorialSet[] stages;
    /// <summary>
    /// Index of the stage in play. After the last Pass it equals stages.Length, which several
    /// methods test to choose their end-of-tutorial branch.
    /// </summary>
    int currentStage;
    public GameObject PlayersCar;
    public int careerStage;
    private IntroCameraController _introCameraController;
    public Transform cameraTrans;
    public GameObject NextChallenge;
    public bool disableGoals;
    public InputMgr _InputMgr;
    public bool boostTutorial;
    public bool EnablePause;

    public MessageSet controlMessage_1;
    public MessageSet controlMessage_2_Changed;
    public MessageSet controlMessage_3_NotChanged;
    public bool ControlsChanged;
    void OnDestroy()
    { 
        instance = null;
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Boost is enabled straight away here, while boost tutorial mode on the player's input
        // waits for the delayed start.
        if (boostTutorial)
        {
            MatchSettings.boostEnabled = true;
        }
        StartCoroutine(delayedStart());
    }

    IEnumerator delayedStart()
    {
        // The rest of setup runs 0.1 s after Start, so every object it looks up must exist by
        // then.
        yield return new WaitForSeconds(0.1f);

        if (boostTutorial)
        {
            BoostInput.Player1Boost.tutorialMode=true;
        }
        // Goals are found by tag and deactivated only if present, so a scene without them still
        // starts.
        if (disableGoals)
        {    
            GameObject goal1 =  GameObject.FindGameObjectWithTag("goal1");
            GameObject goal2 = GameObject.FindGameObjectWithTag("goal2");
            if (goal1)
            {
                goal1.SetActive(false);
            }
            if (goal2)
            {
                goal2.SetActive(false);
            }
        }

        currentStage = 0;
        _introCameraController = FindObjectOfType(typeof(IntroCameraController)) as IntroCameraController;
        cameraTrans = GameObject.Find("StartUpCam").transform;
        
        // The GUI, match and input manager references are assigned from tagged objects, so the
        // setup depends on those tags existing.
        MatchGUIMgr.instance =  GameObject.FindGameObjectWithTag("GameGUI").GetComponent<MatchGUIMgr>();
        MatchMgr.instance = GameObject.FindGameObjectWithTag("MatchMgr").GetComponent<MatchMgr>();
		_InputMgr = GameObject.FindGameObjectWithTag("InputMgr").GetComponent<InputMgr>();

        PlayersCar = MatchMgr.instance.car1Transform.gameObject;
        // The car is stopped before being moved, so it does not carry velocity into the spawn
        // pose.
        PlayersCar.rigidbody.velocity = Vector3.zero;
        PlayersCar.rigidbody.angularVelocity = Vector3.zero;
        // Stage 0 needs a carSpawn; it uses world position here, as does the reset of a failed
        // stage.
        PlayersCar.transform.position = stages[currentStage].carSpawn.position;
        PlayersCar.transform.rotation = stages[currentStage].carSpawn.rotation;
        StartCoroutine(WaitForIntroEnd());
    }
	
    void Update()
    {
        // Feeds the current stage's progress to the objective board clock each frame; the index
        // check skips this once every stage has passed.
        if (MatchGUIMgr.instance
            && MatchGUIMgr.instance._ObjectiveBoard
            && currentStage < stages.Length)
        {
            MatchGUIMgr.instance._ObjectiveBoard.clockTarget = stages[currentStage].progress;
        }
    }

    /// <summary>
    /// Called by a TutorialSet the first time it fails. It disables the car and holds the match in
    /// TutorialSwitch until resetState restarts the stage.
    /// </summary>
    public void Fail()
    {
        print("Fail");
        MatchGUIMgr.instance._ObjectiveBoard.showFail();
        
        //set player to original pos / disable for 2 seconds
        StartCoroutine(resetState(2f));
        MatchMgr.instance.car1Input.Disabled=true;
        MatchMgr.instance._state = MatchMgr.GameStateID.TutorialSwitch;
        MatchGUIMgr.instance.ScreenFade(2f,1f,1f);
    }

    /// <summary>
    /// With Fail's delay of 2, the board hides 1 s after the failure and the stage is reset 3 s
    /// after it.
    /// </summary>
    IEnumerator resetState( float delay)
    {

        yield return new WaitForSeconds(1f);
        MatchGUIMgr.instance._ObjectiveBoard.Hide();
        MatchGUIMgr.instance._ObjectiveBoard.HideExtra();
        yield return new WaitForSeconds(delay);

        // Resets trigger components under the stage, then clears the stage's own pass and fail
        // flags so it can report again.
        ResetStage(stages[currentStage].gameObject,false);
        stages[currentStage].Reset();


        PlayersCar.rigidbody.velocity = Vector3.zero;
        PlayersCar.rigidbody.angularVelocity = Vector3.zero;
        PlayersCar.transform.position = stages[currentStage].carSpawn.position ;
        PlayersCar.transform.rotation = stages[currentStage].carSpawn.rotation;

        StartCoroutine(WaitForMessageEnd());
    }

    IEnumerator WaitForMessageEnd()
    {

        // Polls each frame until the message box is hidden.
        while (!MatchGUIMgr.instance._MessageBox.hidden)
        {
            yield return null;
        }

        // Stages remain only on the failure path; after the final stage this takes the save and
        // scene-change branch.
        if (currentStage != stages.Length)
        {
            // Relights the start lights; WaitForGreenLit returns the match to start when they go
            // green.
            MatchGUIMgr.instance._GOText.StartLightIn(1.5f);
        
            StartCoroutine(WaitForGreenLit());

            MatchGUIMgr.instance.ShowObjectiveBoard(Language.Get(stages[currentStage].ObjectiveText, "TUTORIAL_TEXT"));	
        }
        else
        {
            SAVE();
            if (NextChallenge)
            {
                // The next challenge is stored in MatchSettings before the match scene loads, and
                // a frame passes before the load begins.
                MatchSettings._ChallengeSetup = NextChallenge;
                yield return new WaitForEndOfFrame();
                LoadingScreen.instance.LoadNewLevel("MatchScene_Stadium_OutDoor_Grass_Night");
            }
            else
            {
                LoadingScreen.instance.LoadNewLevel("Menu_TournamentView");
            }
        }
    }
    /// <summary>
    /// Enables pausing 5 s after being started.
    /// </summary>
    IEnumerator ShowPauseAfter()
    {
        yield return new WaitForSeconds(5f);
        EnablePause =  true;
    }
    IEnumerator WaitForIntroEnd()
    {
        while (!_introCameraController.IntroIsDone)
        {
            yield return null;
        }


        // Stage 0 is set up only once the intro camera is done, and each flag on the stage turns
        // on one part of its start.
        if (stages[currentStage].useStartLights)
        {
            // Only in scenes loaded at build index 11 or 12 does pausing become available, 5 s
            // later.
            if (Application.loadedLevel == 11)
            {
                StartCoroutine(ShowPauseAfter());
            }
			if (Application.loadedLevel == 12)
			{
				StartCoroutine(ShowPauseAfter());
			}
            MatchGUIMgr.instance._GOText.StartLightIn(0.5f);
           
            StartCoroutine(WaitForGreenLit());
        }
        if(stages[currentStage].InputShowGO)
        {
             InputMgr.instance.ShowGo();
        }
        if(stages[currentStage].InputShowStop )
        {
            InputMgr.instance.ShowStop();
        }
        if (stages[currentStage].InputShowSteer)
        {
            InputMgr.instance.ShowSteer();
        }
        if (stages[currentStage].InputShowBoost)
        {
            InputMgr.instance.ShowBoost();
        }
        // Parenting the camera to the car makes it follow the car, and the boost gauge is shown
        // along with it.
        if (stages[currentStage].Parent2Car)
        { 
            BoostGauge.instance.Show(0f);
            cameraTrans.parent = PlayersCar.transform;
        }
        if (stages[currentStage].enableCar)
        {

            PlayersCar.GetComponent<CarInput>().Disabled=false;

        }


        if (stages[currentStage].changeMatchState)
        {
            MatchMgr.instance._state = stages[currentStage]._state;
        }
        // The stage is marked active last, after its inputs and match state have been set.
        stages[currentStage]._active = true;
    }

    /// <summary>
    /// Runs after PlayIntro has started a cut scene. When the scene ends, the camera is parented to
    /// the stage's NextCameraTarget and eased onto it over 2 s.
    /// </summary>
    IEnumerator WaitForCutSceneEnd()
    {
        while (!_introCameraController.IntroIsDone)
        {
            yield return null;
        }
        print("WaitForCutSceneEnd");

        cameraTrans.parent = stages[currentStage].NextCameraTarget;

        HOTween.To(cameraTrans, 2f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutQuad).Delay(0.1f));
        HOTween.To(cameraTrans, 2f, new TweenParms().Prop("localRotation", Quaternion.identity).Ease(EaseType.EaseInOutQuad).Delay(0.1f));


        // Enables whichever CarInput FindObjectOfType returns.
        CarInput Go = FindObjectOfType(typeof(CarInput)) as CarInput;
        Go.Disabled = false;

        if (stages[currentStage].InputShowAll)
        {
            InputMgr.instance.Show();
        }
        
        if (stages[currentStage].EnablePause)
        {
            EnablePause = true;
        }

    }

    /// <summary>
    /// Shared wait used by the first stage, stage restarts and next-stage setup: it polls the GO
    /// text until greenLit, then sets the match state to start.
    /// </summary>
    IEnumerator WaitForGreenLit()
    {
        while (!MatchGUIMgr.instance._GOText.greenLit)
        {
            yield return null;
        }

        MatchMgr.instance._state = MatchMgr.GameStateID.start;      
    }
    //<stage> was completed 
    //move onto next stage
    public void Pass()
    {
        // Order matters: the glows and camera move use the finished stage, and only then does the
        // index advance and the next stage's prompts get shown.
        print("Pass");
        MatchGUIMgr.instance._ObjectiveBoard.showPassed();
        MatchMgr.instance.car1Input.Disabled = true;
        MatchGUIMgr.instance._ObjectiveBoard.HideExtra();
        MatchMgr.instance._state = MatchMgr.GameStateID.TutorialSwitch;


        if (stages[currentStage].InputShowGO)
        {
            InputMgr.instance.HideGoGlow();
        }
        if (stages[currentStage].InputShowStop)
        {
            InputMgr.instance.HideStopGlow();
        }
        if (stages[currentStage].InputShowSteer)
        {
            InputMgr.instance.HideSteerGlow();
        }


        // With reparent, the camera becomes a child of the target and eases to its origin after a
        // 2 s delay (4 s for position, 3 s for rotation). Otherwise it keeps its parent, and its
        // local position and rotation are tweened to the target's world pose.
        if (stages[currentStage].NextCameraTarget)
        {

            if (stages[currentStage].reparent)
            {
                cameraTrans.parent =  stages[currentStage].NextCameraTarget;
                HOTween.To(cameraTrans, 4f, new TweenParms().Prop("localPosition",  Vector3.zero).Ease(EaseType.EaseInOutExpo).Delay(2f));
                HOTween.To(cameraTrans, 3f, new TweenParms().Prop("localRotation",  Quaternion.identity).Ease(EaseType.EaseInOutExpo).Delay(2f));
            }
            else
            {
                HOTween.To(cameraTrans, 2f, new TweenParms().Prop("localPosition",  stages[currentStage].NextCameraTarget.position).Ease(EaseType.EaseInOutExpo).Delay(2f));
                HOTween.To(cameraTrans, 2f, new TweenParms().Prop("localRotation",  stages[currentStage].NextCameraTarget.rotation).Ease(EaseType.EaseInOutExpo).Delay(2f));
            }
        }

        stages[currentStage]._active = false;


        // With three stages, passing the third makes currentStage 3, equal to stages.Length, so
        // the final branch runs.
        currentStage++;
        
        if (currentStage != stages.Length)
        {
            StartCoroutine(setupNextStage(2f));



            if (stages[currentStage].InputShowGO)
            {
                InputMgr.instance.ShowGo();
            }
            if (stages[currentStage].InputShowStop)
            {
                InputMgr.instance.ShowStop();
            }
            if (stages[currentStage].InputShowSteer)
            {
                InputMgr.instance.ShowSteer();
            }
            if (stages[currentStage].InputShowAll)
            {
                InputMgr.instance.Show();
            }


        }
        else
        {
            print("CompletedFinalStage done");
            _InputMgr.Hide();
            if(BoostGauge.instance){ BoostGauge.instance.Hide();}

            // The input and boost gauge are hidden first; the final message appears after the
            // coroutine's own waits.
            StartCoroutine(CompletedFinalStage(2f));
        }
    }

    /// <summary>
    /// Runs 2 s after Pass, with currentStage already pointing at the new stage.
    /// </summary>
    IEnumerator setupNextStage(float delay)
    {
        yield return new WaitForSeconds(delay);

        // Hides the board and inputs, shows the first dual message and waits for it to close.
        // Unless MultiMessage.No is set, it then shows the iOS control options and waits for them.
        // It then shows one of two follow-up messages depending on No.
        if (stages[currentStage].ControlMessage)
        {
            MatchGUIMgr.instance._ObjectiveBoard.Hide();
			InputMgr.instance.Hide();
			
            yield return new WaitForSeconds(0.5f);
            MultiMessage.instance.ShowDual(controlMessage_1,18);
			
			yield return new WaitForSeconds(0.1f);
			// The 0.1 s waits before each poll keep the poll from reading the Closed state from
			// before the window opened.
			while (MultiMessage.instance._state != MultiMessage.state.Closed)
            {
               yield return null;
            }
			if (!MultiMessage.instance.No)
			{
				yield return new WaitForSeconds(0.4f);
                MatchGUIMgr.instance.ShowControlOptionsIOS();
				yield return new WaitForSeconds(0.1f);
				while (ControlOptionsIOS.instance._state != ControlOptionsIOS.state.Closed)
                {
                    yield return null;
                }
			}
            
			yield return new WaitForSeconds(0.1f);
			if (!MultiMessage.instance.No)
			{
				MultiMessage.instance.Show(controlMessage_2_Changed,0);
			}
			else
			{
				MultiMessage.instance.Show(controlMessage_3_NotChanged,0);
			}
			while (MultiMessage.instance._state !=  MultiMessage.state.Closed)
            {
               yield return null;
            }
			
			// ControlsChanged is set whichever answer was given, and play resumes in inPlay.
			ControlsChanged = true;
			MatchMgr.instance._state = MatchMgr.GameStateID.inPlay;
        }

        // A stage with an intro set fades the intro cover to black over 1 s, then PlayIntro starts
        // its cut scene.
        if (stages[currentStage].introSet)
        {
            HOTween.To(_introCameraController.cover, 1f, new TweenParms().Prop("color", Color.black).Ease(EaseType.Linear).OnComplete(PlayIntro));
        }
        // Control message stages wait a further 2 s before the objective appears.
        if (stages[currentStage].ControlMessage)
        {
            yield return new WaitForSeconds(2f);
        }
        
        if (currentStage != stages.Length)
        {
            
            MatchGUIMgr.instance.ShowObjectiveBoard(Language.Get(stages[currentStage].ObjectiveText, "TUTORIAL_TEXT"));

            if (stages[currentStage].extra)
            {
                MatchGUIMgr.instance._ObjectiveBoard.ShowExtra(Language.Get(stages[currentStage].SubObjectiveText, "TUTORIAL_TEXT"), 1f);
            }

            stages[currentStage]._active = true;

            // The car is moved only if this stage has a spawn point; otherwise it carries on from
            // where it is.
            if (stages[currentStage].carSpawn)
            {
                PlayersCar.rigidbody.velocity = Vector3.zero;
                PlayersCar.rigidbody.angularVelocity = Vector3.zero;
                PlayersCar.transform.localPosition = stages[currentStage].carSpawn.position;
                PlayersCar.transform.localRotation = stages[currentStage].carSpawn.rotation;
            }

            if (stages[currentStage].useStartLights)
            {
                MatchGUIMgr.instance._GOText.StartLightIn(1.5f);
                StartCoroutine(WaitForGreenLit());
            }

            
        }
        // enableCar turns car input back on after Pass disabled it.
        if (stages[currentStage].enableCar)
        {
            PlayersCar.GetComponent<CarInput>().Disabled = false;
        }
    }

    /// <summary>
    /// Detaches the camera and puts it at the world origin before handing the stage's intro set to
    /// the intro camera controller, then waits for the cut scene to end.
    /// </summary>
    void PlayIntro()
    {
        cameraTrans.parent = null;
        cameraTrans.position = Vector3.zero;
        cameraTrans.rotation = Quaternion.identity;
        _introCameraController.AnimationSet = stages[currentStage].introSet;
        _introCameraController.Start2();
        StartCoroutine(WaitForCutSceneEnd());
    }
    //last stage was completed

    IEnumerator CompletedFinalStage(float delay)
    {
        // Here currentStage equals stages.Length, so the last stage is currentStage - 1 and its
        // first pass message is shown; that stage must have at least one.
        print("CompletedFinalStage");
        yield return new WaitForSeconds(1f);
        
        MatchGUIMgr.instance._ObjectiveBoard.Hide();
        
        MatchGUIMgr.instance.ShowMessageBox(stages[currentStage-1].PassMessages[0].title, Language.Get(stages[currentStage-1].PassMessages[0].StartMessage, "TUTORIAL_TEXT"));
        
        yield return new WaitForSeconds(delay);
        print("CompletedFinalStage 2");

        // With no stages left, WaitForMessageEnd waits for this message box to close and then
        // saves and changes scene.
        StartCoroutine( WaitForMessageEnd());
    }

	
	/// <summary>
	/// Sets the active state of the object's direct children only.
	/// </summary>
	private void OnOff(GameObject obj, bool active)
    {
        IEnumerator ie = obj.transform.GetEnumerator();
        
        while (ie.MoveNext())
        {
            
            Transform childTrans = (Transform)ie.Current;
            
            childTrans.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Depth-first: each child's descendants are reset before the child itself. Only children with
    /// a ResetState component are reset, and only those also get their trigger components reset.
    /// The active argument is only passed down.
    /// </summary>
    private void ResetStage(GameObject obj, bool active)
    {
        IEnumerator ie = obj.transform.GetEnumerator();

        while (ie.MoveNext())
        {

            Transform childTrans = (Transform)ie.Current;
        

            ResetStage(childTrans.gameObject, active);
            ResetState current = childTrans.GetComponent<ResetState>();
           
            if (current != null)
            {
              
                current.resetState();
                TutorialTrigger_OnTrigger resetME = childTrans.GetComponent<TutorialTrigger_OnTrigger>();

                if (resetME != null)
                {
                    resetME.reset();
                }

                TutorialTrigger_OnCollide resetME2 = childTrans.GetComponent<TutorialTrigger_OnCollide>();

                if (resetME2 != null)
                {
                    resetME2.reset();
                }
            }

        }
    }

    void SAVE()
    {
        // Stores the career stage reached. Career stage 11 also sets the player's boost count to 3
        // in both the saved data and the match settings.
        DData.SetInt("careerStage", this.careerStage);

        if (careerStage == 11)
        {
            DData.SetInt("player1BoostCount", 3);
            MatchSettings.player1BoostCount = 3;
        }

        // Logs a timed event named after the career stage.
        Tracker.TimedEvent("Career " + careerStage + " - Tutorial");
    }
}
