/*
 * Runs a main menu screen. Start records a first launch in persistent data, parks the menu bar,
 * back button and cover off-screen or transparent, and fades in a tap prompt. The first key or
 * touch in Update stops that prompt, slides the bar in and, on first launch, highlights the career
 * button. The music, news, options and credits panels share one pattern: the bar slides out, the
 * back button slides in, and a white cover fades in. When the cover is opaque the camera's culling
 * mask is set to zero, and BackButtonCallBack reverses this. Each animated element keeps its tween
 * in a field that is killed before a replacement starts.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class MainMenuMgr : MonoBehaviour {

    private int ping;
    public Camera MainCamera;
    public Transform MainMenuBar;
    public Transform MusicMgrTrans;
    public MainOptions _MainOptions;
    public MainOptions DeleteOption;
    public MainOptions LangOption;
    public MainOptions GraphicOptions;
    public GameObject StartText;
    public UILabel StartTextLable;
    public UISprite coverSprite;
    public DebugOptions _DebugOptions;
    /// <summary>
    /// Holds the one live tween for the menu bar. MusicMgr reads its isComplete, so it must be
    /// non-null by then, which means OpenMainBar or CloseMainBar has already run.
    /// </summary>
    Sequence mainBarSequence;

    /// <summary>
    /// Culling mask saved in Start. EnableCamera restores it after DisableCamera has zeroed it, so
    /// Start must run before any cover fades in.
    /// </summary>
    private int cameraMask;

    /// <summary>
    /// True only in the session that found "FirstLoad" equal to 0. It selects the first-launch
    /// tracking names and the start-here highlight.
    /// </summary>
    private bool firstLoad;

    public WhatsNewPopUp _WhatsNewPopUp;

    Sequence backSequence;
    public Transform BackTrans;
    public static int sceneNumber = 3;

    Sequence textFadeSequence;

    public NewPanel news;
    public LoadXML newsXml;
    private bool newsLoaded;

    /// <summary>
    /// Polls about every 1.1 seconds plus one frame until an interstitial for "Loading Screen" is
    /// reported available, then waits 1.1 seconds more and shows it. The loop's only exit is that
    /// availability check.
    /// </summary>
    System.Collections.IEnumerator loadAd()
    {
        while (!ChartboostMgr.HasInterstitial("Loading Screen"))
        {

            Debug.Log("SHOW ADD sam");
            yield return new WaitForSeconds(1.1f);
            yield return null;
        }
       
        yield return new WaitForSeconds(1.1f);
        ChartboostMgr.ShowInterstitial("Loading Screen");
    }

	// Use this for initialization
	void Start () {

        if (UnityEngine.Random.value > 0.5f)
        {
            ping = 0;
        }


        // Writing 1 here sends every later launch to the else branch, so the first-launch path
        // runs once per stored data set.
        if (DData.GetInt("FirstLoad") == 0)
        {
            DDebugger.Log("FirstLoad");
            Tracker.TimedEvent("Main Menu - First Launch");
            firstLoad = true;
            DData.SetInt("FirstLoad", 1);
            DData.SetInt("GO_TR", 1);
        }
        else
        {
            DDebugger.Log("Not First");
            if (_WhatsNewPopUp)
            {
                if (!_WhatsNewPopUp.shouldShow && DData.GetInt("IAPDONE") == 0)
                {
                    Debug.Log("SHOW ADD");
                }
            }
            
        } 

        // Captured before ShowCover can trigger DisableCamera, which overwrites the mask with
        // zero.
        cameraMask = MainCamera.cullingMask;

      
        // The cover starts transparent and the back button starts 200 units left of its shown
        // position (zero). These are the same two states that HideCover, ShowBackButton and
        // HideBackButton tween between.
        coverSprite.color = Color.clear;
        BackTrans.localPosition = Vector3.left * 200;

   

        StartTextLable = StartText.GetComponent<UILabel>();
        StartTextLable.text = Language.Get("START_TEXT_TAP", "MAIN_MENU");
        StartTextLable.color = Color.clear;

        // The bar starts 180 units below its rest position of zero, the same target CloseMainBar
        // uses. The music manager transform is moved 750 units up.
        MainMenuBar.localPosition = Vector3.down * 180;
        MusicMgrTrans.localPosition = Vector3.up * 750;

        // Fades the prompt from clear to white over 1.5 seconds after a 0.1 second delay. It is
        // kept in a field so Update can pause it.
        textFadeSequence = new Sequence();
        textFadeSequence.Append(HOTween.To(StartTextLable, 1.5f, new TweenParms()
                                                .Prop("color", Color.white)
                                                .Ease(EaseType.Linear)
                                                .Delay(0.1f)
                                                ));
        textFadeSequence.Play();
	}

    /// <summary>
    /// Inserting the tween at time delay makes the bar wait, then slide to zero over 0.85 seconds.
    /// For example, OpenMainBar(0.3f) finishes at 1.15 seconds. Killing the old sequence first
    /// stops two tweens from driving localPosition at once.
    /// </summary>
    void OpenMainBar(float delay)
    {
        if (mainBarSequence != null)
            mainBarSequence.Kill();

        mainBarSequence = new Sequence();
        mainBarSequence.Insert(delay, HOTween.To(MainMenuBar, 0.85f, new TweenParms()
                                                .Prop("localPosition", Vector3.zero)
                                                .Ease(EaseType.EaseOutExpo)
                                                ));

        mainBarSequence.Play();
    }

    /// <summary>
    /// Slides the bar back to 180 units down over 0.5 seconds with no delay, replacing any running
    /// open tween.
    /// </summary>
    void CloseMainBar()
    {
        if (mainBarSequence != null)
            mainBarSequence.Kill();

        mainBarSequence = new Sequence();
        mainBarSequence.Insert(0, HOTween.To(MainMenuBar, 0.5f, new TweenParms()
                                                .Prop("localPosition", Vector3.down * 180)
                                                .Ease(EaseType.EaseInExpo)
                                                ));

        mainBarSequence.Play();
    }

    /// <summary>
    /// Same kill-and-replace pattern as the bar: the button slides to zero over 0.5 seconds after
    /// the given delay.
    /// </summary>
    void ShowBackButton(float delay)
    {
        if (backSequence != null)
            backSequence.Kill();

        backSequence = new Sequence();
        backSequence.Insert(delay, HOTween.To(BackTrans, 0.5f, new TweenParms()
                                                .Prop("localPosition", Vector3.zero)
                                                .Ease(EaseType.EaseOutExpo)
                                                ));

        backSequence.Play();
    }

    /// <summary>
    /// Returns the button to 200 units left over 0.3 seconds, the position Start gives it.
    /// </summary>
    void HideBackButton()
    {
        if (backSequence != null)
            backSequence.Kill();

        backSequence = new Sequence();
        backSequence.Insert(0, HOTween.To(BackTrans, 0.3f, new TweenParms()
                                                .Prop("localPosition", Vector3.left * 200)
                                                .Ease(EaseType.EaseInExpo)
                                                ));

        backSequence.Play();
    }
    public bool MenuOpen = false;

    public LoadXML xmler;
    public NewsTab _tab;
    public MenuButton careerButton;
    /// <summary>
    /// Acts only while MenuOpen is false. The first frame with any key or touch sets it true, so
    /// the opening steps run once unless MenuOpen is reset from outside.
    /// </summary>
    void Update()
        {
            if (!MenuOpen)
            {
                bool open = false;
                if (Input.anyKey)
                {
                    MenuOpen = true;
                    open = true;
                }

                if (Input.touchCount > 0)
                {
                    MenuOpen = true;
                    open = true;
                }

                if (open)
                {
                    textFadeSequence.Pause();
                    // The news tab appears only if xmler reports its data loaded.
                    if(xmler.loaded)
                    _tab.Show();
                    if (firstLoad)
                    {
                        careerButton.HighLight();
                        careerButton.label.text = Language.Get("LABEL_START_HERE", "MAIN_MENU");
                    }
                    OpenMainBar(0.3f);
                    HOTween.To(StartTextLable, 0.5f, new TweenParms()
                                                    .Prop("color", Color.clear)
                                                    .Ease(EaseType.EaseOutExpo)
                                                    .Delay(0.1f)
                                                    );
                }
            }
        }

        void OpenMenu()
        {
        }

        /// <summary>
        /// Sets GarageType 1, PlayedChallenge 0 and H2HMode 0, then loads the tournament scene. H2H
        /// loads the same scene, and only these stored flags tell the two modes apart.
        /// </summary>
        void Career()
        {
        DData.SetInt("GarageType", 1);
        DData.SetInt("PlayedChallenge",0);
            DData.SetInt("H2HMode", 0);
            LoadingScreen.instance.LoadNewLevel("Menu_TournamentView");
            if (firstLoad)
            {
                Tracker.TimedEvent("Main Menu - Career First Launch");
            }
            else
            {
                Tracker.TimedEvent("Main Menu - Career");
            }
        }

        void H2H()
        {
            DData.SetInt("GarageType", 1);
         DData.SetInt("PlayedChallenge",0);
            DData.SetInt("H2HMode", 1);
            // H2H also resets H2HSetup to 0, which Career leaves untouched.
            DData.SetInt("H2HSetup", 0);
			LoadingScreen.instance.LoadNewLevel("Menu_TournamentView");
            if (firstLoad)
            {
                Tracker.TimedEvent("Main Menu - H2H First Launch");
            }
            else
            {
                Tracker.TimedEvent("Main Menu - H2H");
            }
        }


        void Restore()
        {
            Store.instance.RestoreButtonCallBack();
        }

        /// <summary>
        /// Returns early while the bar tween is still running, so a press during a slide is
        /// ignored.
        /// </summary>
        void MusicMgr()
        {
            if (!mainBarSequence.isComplete)
                return;

            ShowBackButton(0.5f);
            Tracker.TimedEvent("Main Menu - Show Music");
            ShowCover();
            MusicCard.instance.Show();

            _tab.Hide();
            CloseMainBar();
        }

        Sequence coverSequence;

        /// <summary>
        /// Fades the cover to white over 0.4 seconds. Its OnComplete zeroes the culling mask, so
        /// the scene behind stops rendering only once the cover fully hides it.
        /// </summary>
        void ShowCover()
        {
            if (coverSequence != null)
                coverSequence.Kill();

            coverSequence = new Sequence();

            coverSequence.Insert(0, HOTween.To(coverSprite, 0.4f, new TweenParms()
                                                .Prop("color", Color.white)
                                                .Ease(EaseType.Linear)
                                                .OnComplete(DisableCamera)
                                                ));

            coverSequence.Play();
        }

        /// <summary>
        /// OnStart restores the saved mask when the fade-out actually begins, after the delay. The
        /// scene is therefore drawn again before any of it shows through.
        /// </summary>
        void HideCover(float delay)
        {
            if (coverSequence != null)
                coverSequence.Kill();

            coverSequence = new Sequence();

            coverSequence.Insert(delay, HOTween.To(coverSprite, 0.4f, new TweenParms()
                                                .Prop("color", Color.clear)
                                                .Ease(EaseType.Linear)
                                                .OnStart(EnableCamera)
                                                ));

            coverSequence.Play();
        }

        void DisableCamera()
        {
            MainCamera.cullingMask = 0;
        }

        void EnableCamera()
        {
            MainCamera.cullingMask = cameraMask;
        }

        void MusicMgrClose()
        {
            OpenMainBar(0.3f);
            player.Hide();
        }

        /// <summary>
        /// Hides the news tab and bar, and brings the back button in after 1 second, later than the
        /// 0.4 second cover fade.
        /// </summary>
        void ShowNews()
        {
            if(!this.newsLoaded)
            {
                this.newsLoaded = true;
            }
            news.Show();
            ShowCover();
            CloseMainBar();
            _tab.Hide();
            ShowBackButton(1f);
        }

        void HideNews()
        {
            OpenMainBar(0.5f);
            news.Hide();
            _tab.Show();
        }

        void loadTournament()
        {
        }
        void tournamentNew()
        {
            DData.SetInt("GarageType", 0);
        }
        void tournamentContinue()
        {
            DData.SetInt("GarageType", 0);
        }

    public MusicPlayer player;
        /// <summary>
        /// The back button delay here is 1 second; Credits uses 2 seconds.
        /// </summary>
        void Options()
        {
            _MainOptions.Show();
            _tab.Hide();
            ShowBackButton(1f);

            CloseMainBar();
            ShowCover();
        }

        void HideOptions()
        {
            _MainOptions.Hide();
            OpenMainBar(0.5f);
        }

        private bool editControls = false;

        /// <summary>
        /// The editControls flag blocks repeated calls until WaitForControlsDone clears it. The
        /// options panel and back button hide, then after 0.5 seconds and one more frame Options
        /// reopens everything.
        /// </summary>
        void EditSingleControls()
        {
            if (!editControls)
            {
                editControls = true;
                _MainOptions.Hide();
                HideBackButton();
                StartCoroutine(ShowControlsAfter());
            }
        }

        System.Collections.IEnumerator ShowControlsAfter()
        {
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(WaitForControlsDone());
        }

        System.Collections.IEnumerator WaitForControlsDone()
        {
            yield return null;
            editControls = false;
            Options();
        }

        /// <summary>
        /// Swaps the options panel for the delete panel. BackButtonCallBack or deleteAll swaps them
        /// back.
        /// </summary>
        void DeleteDataMenu()
        {
            _MainOptions.Hide();
            DeleteOption.Show();
        }

        /// <summary>
        /// Returns to options and logs a tracking event; this method does not change stored data
        /// itself.
        /// </summary>
        void deleteAll()
        {
            _MainOptions.Show();
            DeleteOption.Hide();
            Tracker.TimedEvent("Main Menu - Delete All Data");
        }

        /// <summary>
        /// Shows the credits panel behind the cover, with the back button arriving after 2 seconds.
        /// </summary>
        void Credits()
        {
            CloseMainBar();
            ShowCover();
            _tab.Hide();

            CreditsPanel.instance.Show();
            ShowBackButton(2f);
        }

        /// <summary>
        /// Each panel is checked with a separate if, so one call closes every open panel it finds.
        /// Only the language branch returns early, going back to options with the cover kept. The
        /// main options check comes before the delete and graphics checks. That order lets those
        /// sub-panels reopen options without the same call closing it again. LangOption and
        /// GraphicOptions may be unassigned; the others must be set.
        /// </summary>
        void BackButtonCallBack()
        {
            if (MusicCard.instance.Open)
            {
                MusicCard.instance.Hide();
                HideCover(0.9f);
                HideBackButton();
                OpenMainBar(0.95f);
                _tab.Show();
            }

            if ( CreditsPanel.instance.Open )
            {
                CreditsPanel.instance.Hide();
                CreditsPanel.instance.Open = false;
                HideCover(0.9f);
                HideBackButton();
                OpenMainBar(0.95f);
                _tab.Show();
            }

            if (LangOption && LangOption._state == MainOptions.state.Open)
            {
                LangOption.Hide();
                _MainOptions.Show();
                return;
            }

            if (news.Open)
            {
                news.Hide();
                HideCover(0.9f);
                HideBackButton();
                OpenMainBar(0.95f);
                _tab.Show();
            }

            if (_MainOptions._state == MainOptions.state.Open)
            {
                _MainOptions.Hide();
                HideCover(0.9f);
                    HideBackButton();
                OpenMainBar(0.95f);
                _tab.Show();
            }

            if (DeleteOption._state == MainOptions.state.Open)
            {
                DeleteOption.Hide();
                _MainOptions.Show();
            }

            if (GraphicOptions && GraphicOptions._state == MainOptions.state.Open)
            {
                GraphicOptions.Hide();
                _MainOptions.Show();
            }

            // The code-entry panel has no cover or bar handling here; it is just deactivated.
            if (CodeOpen)
            {
                CodeOpen = false;
                CodeEnterGo.SetActive(false);
            }
        }

        /// <summary>
        /// Sets the position instantly after the wait, with no tween.
        /// </summary>
        IEnumerator WaitAndMove(float waitTime, Transform targetTranform, Vector3 targetPosition)
        {
            yield return new WaitForSeconds(waitTime);
            targetTranform.localPosition = targetPosition;
        }

        /// <summary>
        /// Logs a tracking event, then opens an external profile page. debug2 and debug3 follow the
        /// same pattern with different targets.
        /// </summary>
        void debug1()
        {
            Tracker.TimedEvent("Twitter - Sam");
            Application.OpenURL("https://twitter.com/sam_example");
        }

        void debug2()
        {
            Tracker.TimedEvent("Twitter - Lee");
            Application.OpenURL("https://twitter.com/lee_example");
        }

        void debug3()
        {
            Tracker.TimedEvent("Twitter - Max");
            Application.OpenURL("https://twitter.com/max_example");
        }

        void PlusButton()
        {
            ChartboostMgr.ShowInterstitial();
        }

        public UILabel CodeEnterTitle;
        public bool CodeOpen;
        public UILabel CodeEnter;
        public GameObject CodeEnterGo;
        public CodeChecker codeChecker;
        public bool IDValid;

        /// <summary>
        /// Resetting IDValid makes the next submit be treated as an email. The title reports a
        /// connection failure unless both user and unlock lists are non-empty, yet the panel still
        /// opens either way.
        /// </summary>
        public void showCodeEnter()
        {
            CodeOpen = true;
            IDValid = false;
            if(codeChecker.Users.Count > 0 && codeChecker.Unlocks.Count > 0)
            {
                CodeEnterTitle.text = "ENTER EMAIL";
            }
            else
            {
                CodeEnterTitle.text = "DATABASE CONNECTION FAIL";
            }
            
            CodeEnterTitle.color = Color.white;
            CodeEnterGo.SetActive(true);
            CreditsPanel.instance.Hide();
            UICamera.selectedObject = CodeEnter.gameObject;
        }

        /// <summary>
        /// Works in two stages keyed on IDValid: first an email, then a code.
        /// </summary>
        public void OnSubmit()
        {
            DDebugger.Log("OnSubmit " + CodeEnter.text);
            // If a '|' appears anywhere, the last character is removed, whatever it is; for
            // example "abc|" becomes "abc".
            if (CodeEnter.text.Contains("|"))
            {
                CodeEnter.text = CodeEnter.text.Remove(CodeEnter.text.Length - 1);
            }

            if (!IDValid)
            {
                DDebugger.Log("OnSubmit " + CodeEnter.text);
                if (codeChecker.checkUser(CodeEnter.text))
                {
                    CodeEnterTitle.color = Color.white;
                    CodeEnterTitle.text = "EMAIL VALID - ENTER CODE";
                    CodeEnter.text = string.Empty;
                    // Moving to the code stage clears the input. IDValid stays true afterwards, so
                    // every later submit is checked as a code until showCodeEnter runs again.
                    IDValid = true;

                    UICamera.selectedObject = CodeEnter.gameObject;
                    StartCoroutine(ReSelect());
                }
                else
                {
                    CodeEnterTitle.color = Color.red;
                    CodeEnterTitle.text = "EMAIL INVALID";
                }
            }
            else
            {
                // A result of 1 applies the code and clears the input, 0 marks it invalid, and 2
                // marks it already used. Any other value leaves the title unchanged.
                int _checkCode = codeChecker.checkCode(CodeEnter.text, false);

                if (_checkCode == 1)
                {
                    DDebugger.LogError("Code valid");
                    CodeEnterTitle.color = Color.green;
                    CodeEnterTitle.text = "CODE VALID :)";

                    
                    codeChecker.ApplyCode(CodeEnter.text, false);
                    CodeEnter.text = string.Empty;
                }

                if (_checkCode == 0)
                {
                    DDebugger.LogError("Code In Valid");
                    CodeEnterTitle.color = Color.red;
                    CodeEnterTitle.text = "CODE INVALID";
                }

                if (_checkCode == 2)
                {
                    DDebugger.LogError("CODE ALREADY USED");
                    CodeEnterTitle.color = Color.yellow;
                    CodeEnterTitle.text = "CODE ALREADY USED";
                }
            }
        }

        /// <summary>
        /// Deselects, waits 0.1 seconds, then clears the text again and reselects it. This removes
        /// anything that reached the field during the pause.
        /// </summary>
        IEnumerator ReSelect()
        {
            UICamera.selectedObject = null;

            yield return new WaitForSeconds(0.1f);

            CodeEnter.text = string.Empty;
            UICamera.selectedObject = CodeEnter.gameObject;
        }

        /// <summary>
        /// Swaps options for the language panel. BackButtonCallBack returns to options from it with
        /// an early return.
        /// </summary>
        void SelectLang()
        {
            _MainOptions.Hide();
            LangOption.Show();
        }

        /// <summary>
        /// Swaps options for the graphics panel. BackButtonCallBack hides it and shows options
        /// again.
        /// </summary>
        void ShowGraphics()
        {
            _MainOptions.Hide();
            GraphicOptions.Show();
        }

    }
