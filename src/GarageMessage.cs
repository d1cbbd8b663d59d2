/*
 * Slides a modal message panel down into view over a darkening cover, slides it back up on
 * dismissal, and can then run one of several numbered follow-up actions in the tournament garage
 * menus. A Show overload stores the title, text and an optional action code, and ShowNow builds
 * the HOTween show sequence, which marks the state Open when it completes. Hide plays the reverse
 * through HideNow, whose completion disables the panels, gives touch input back to the garage
 * manager and marks the state Closed. If an action code is set, Hide also starts ProcessSpecial.
 * Calling Show while the panel is Open hides it and queues ReShow.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class GarageMessage : MonoBehaviour
{
    public GameObject TickerTrans;
    public GameObject Title;
    public float TempFloat;
    public GameObject[] Lables;
    public string ButtonText = "Yes Boss!";
    /// <summary>
    /// Closed, Moving or Open. HideNow acts only in Open, the Show overloads start a show only from
    /// Closed, and ReShow polls until Closed.
    /// </summary>
    public GarageMessage.state _state = state.Closed;
    /// <summary>
    /// Rebuilt on each ShowNow. It stays null until the first show, and Hide uses that to skip the
    /// hide animation for a panel never shown.
    /// </summary>
    private Sequence sequence;
    private Sequence sequenceHide;
    public UILabel MessageField;
    public UILabel MessageTitleField;
    public UILabel ButtonTitleField;
    public UILabel ButtonTitleField2;
    public string MessageText;
    public string MessageTitle;
    public UIDraggablePanel _panel;
    public UISprite _cover;
    public UISprite glowSprite;
    private Sequence glowsequence;
    public UIPanel[] panels;
    public string tempString;
    /// <summary>
    /// Follow-up action code that ProcessSpecial reads when Hide runs: 0 means none, and 1 to 10
    /// select a case there.
    /// </summary>
    private int _specialState;
    /// <summary>
    /// Spec number of the car chosen in ProcessSpecial cases 2 and 3, passed on to the spec bar.
    /// </summary>
    private int specNo;
    public bool hidden;

    public enum state
    {
        Closed,
        Moving,
        Open
    }

    private void Awake()
    {
        // Parks the panel 665 units above its resting point, which is the same point ShowNow
        // starts from and HideNow returns to. The panels stay disabled until a Show overload
        // enables them.
        this.transform.localPosition = Vector3.up * 665f;
        foreach (UIPanel panel in panels)
            panel.enabled = false;
    }

    private void ShowNow()
    {
        TournamentGarageMgr.instance.DisableTouch();
        // Pausing the previous sequence keeps it from still driving the transform while the new
        // one runs.
        if (this.sequence != null)
            this.sequence.Pause();
        // AutoKill lets HOTween dispose of the sequence once it completes, so every show needs a
        // new one.
        this.sequence = new Sequence(new SequenceParms().AutoKill(true));
        this.transform.localPosition = Vector3.up * 665f;
        // The slide takes 0.75 s. updateInfo at its start refreshes the labels, and setOpen at its
        // end marks the panel Open, which HideNow requires.
        this.sequence.Insert(0.0f, HOTween.To(this.transform, 0.75f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo).OnStart(new TweenDelegate.TweenCallback(this.updateInfo)).OnComplete(new TweenDelegate.TweenCallback(this.setOpen))));
        this._cover.color = Color.clear;
        this.MessageField.text = this.MessageText;
        // The cover fades to 80% black over 0.5 s. Both tweens are inserted at time 0, so this
        // fade runs in parallel with the slide.
        this.sequence.Insert(0.0f, HOTween.To(this._cover, 0.5f, new TweenParms().Prop("color", new Color(0.0f, 0.0f, 0.0f, 0.8f)).Ease(EaseType.EaseInOutExpo)));
        this.sequence.Play();
    }

    private void HideNow()
    {
        // A hide requested while Moving or Closed is ignored, so a Hide during the show animation
        // leaves the panel coming in.
        if (this._state != GarageMessage.state.Open)
            return;
        print("HideNow");
        this.sequenceHide = new Sequence(new SequenceParms().AutoKill(true));
        this.sequenceHide.Insert(0.0f, HOTween.To(this.transform, 0.75f, new TweenParms().Prop("localPosition", new Vector3(0.0f, 665f, 0.0f)).Ease(EaseType.EaseInOutExpo)));
        // setClosed2 is tied to the 0.5 s cover fade, not to the 0.75 s slide. The state therefore
        // turns Closed about 0.25 s before the panel finishes moving up.
        this.sequenceHide.Insert(0.0f, HOTween.To(this._cover, 0.5f, new TweenParms().Prop("color", new Color(0.0f, 0.0f, 0.0f, 0.0f)).Ease(EaseType.EaseInOutExpo).OnComplete(new TweenDelegate.TweenCallback(this.setClosed2))));
        this.sequenceHide.Play();
    }

    private void StartGlowSprite()
    {
        // Loops(-1, Yoyo) repeats forever, fading to white and back with 2.75 s each way. AutoKill
        // false keeps the sequence alive between loops.
        this.glowsequence = new Sequence(new SequenceParms().AutoKill(false).Loops(-1, LoopType.Yoyo));
        this.glowsequence.Insert(0.0f, HOTween.To(this.glowSprite, 2.75f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInOutExpo)));
        this.glowsequence.Play();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void setOpen()
    {
        this.OnOff(this.gameObject, true);
        this._state = GarageMessage.state.Open;
    }

    /// <summary>
    /// Undoes what Show set up: disables the panels, gives touch back to the garage manager and
    /// marks the state Closed. A waiting ReShow continues once this has run.
    /// </summary>
    private void setClosed2()
    {
        print("MESS AGE setClosed");
        foreach (UIPanel panel in this.panels)
            panel.enabled = false;
        TournamentGarageMgr.instance.EnableTouch();
        this.OnOff(this.gameObject, false);
        this._state = GarageMessage.state.Closed;
    }

    /// <summary>
    /// Resets the action code to 0, so dismissing this message triggers nothing. If the panel is
    /// Moving or Open, only the stored strings change, and the labels pick them up on the next
    /// show.
    /// </summary>
    public void Show(string title, string message)
    {
        foreach (UIPanel panel in this.panels)
            panel.enabled = true;
        TournamentGarageMgr.instance.DisableTouch();
        this.MessageTitle = title;
        this.MessageText = message;
        this._specialState = 0;
        if (this._state == GarageMessage.state.Closed)
        {
            this.updateInfo();
            this.OnOff(this.gameObject, true);
            this._state = GarageMessage.state.Moving;
            this.ShowNow();
        }
    }

    /// <summary>
    /// Stores the text, button label and action code. From Closed it starts a show. From Open it
    /// hides first and queues ReShow, which waits for Closed and then shows again.
    /// </summary>
    public void Show(string title, string message, string buttonText, int specialState)
    {
        foreach (UIPanel panel in this.panels)
            panel.enabled = true;
        print("Show message");
        this._specialState = specialState;
        TournamentGarageMgr.instance.DisableTouch();
        this.MessageTitle = title;
        this.MessageText = message;
        this.ButtonText = buttonText;
        if (this._state == GarageMessage.state.Closed)
        {
            this.updateInfo();
            this.OnOff(this.gameObject, true);
            this._state = GarageMessage.state.Moving;
            this.ShowNow();
        }
        // The Closed branch above leaves the state Moving, so this check returns there. Only a
        // panel that is already Open gets hidden and re-shown.
        if (this._state != GarageMessage.state.Open)
            return;
        this.Hide();
        this._state = GarageMessage.state.Moving;
        // ReShow calls the parameterless Show. That keeps the stored title, text and button label
        // but resets the action code to 0.
        this.StartCoroutine(this.ReShow());
    }

    /// <summary>
    /// Builds a fresh show sequence through ShowNow, so it animates whether or not an earlier
    /// sequence has finished and been auto-killed.
    /// </summary>
    public void Show()
    {
        foreach (UIPanel panel in this.panels)
            panel.enabled = true;
        this._specialState = 0;
        TournamentGarageMgr.instance.DisableTouch();
        if (this._state == GarageMessage.state.Closed)
        {
            this.updateInfo();
            this.OnOff(this.gameObject, true);
            this._state = GarageMessage.state.Moving;
            this.ShowNow();
        }
        if (this._state != GarageMessage.state.Open)
            return;
        this.Hide();
        this._state = GarageMessage.state.Moving;
        this.StartCoroutine(this.ReShow());
    }

    public void Hide()
    {
        // sequence is null until ShowNow has run once, so a Hide before any show skips the
        // animation.
        if (this.sequence != null)
            this.HideNow();
        // A nonzero code starts ProcessSpecial at once, running alongside the hide animation
        // rather than after it.
        if (this._specialState == 0)
            return;
        this.StartCoroutine(this.ProcessSpecial());
    }

    /// <summary>
    /// Runs the follow-up for the stored code, and each handled case sets the code back to 0 so a
    /// later Hide does not repeat it. A value outside 1 to 10 matches no case and stays set, so
    /// every following Hide enters this switch again.
    /// </summary>
    private IEnumerator ProcessSpecial()
    {
        switch (this._specialState)
        {
            case 1:
                this._specialState = 0;
                TournamentGarageMgr.instance._TextureMaker.ApplyCar1Texture();
                LoadingScreen.instance.LoadNewLevel("MatchScene_Stadium_Dock_Night");
                break;
            case 2:
                this._specialState = 0;
                TournamentGarageMgr.instance._MenuState = TournamentGarageMgr.MenuState.BuyFirstCarsOpen;
                TournamentGarageMgr.instance._GarageCameraController.SwitchToSpinCamStatsOpen();
                TournamentGarageMgr.instance._CashButton.Show();
                // Grants 12000 cash, moves the career to stage 3, and saves both the career and
                // the cash-button state before the car picker opens.
                CashMgr.addCash(12000, false);
                CareerMgr.instance.careerStage = 3;
                Tracker.TimedEvent("Career 3 - Buy First Car");
                CareerMgr.instance.SAVE();
                TournamentGarageMgr.instance._CashButton.showCoins = true;
                TournamentGarageMgr.instance._CashButton.SAVE();
                TournamentGarageMgr.instance._CashButton.ChangeTotalCash(true, true, false, false, 0.0f);
                // This is the only case that yields: the car selection below runs 2 s after the
                // cash grant.
                yield return new WaitForSeconds(2f);
                // Picks the first car of the current manufacturer list, so that list must hold at
                // least one entry. The car's spec is looked up in UpgradeMgr by car number, and
                // the spec slider is reset to 0 before swapping.
                UpgradeCarNode[] list = TournamentGarageMgr.instance._ManufacturerLists.GetCurrentList();
                TournamentGarageMgr.instance._CarBuyMenu.car = list[0];
                TournamentGarageMgr.instance.swapCarNumber = list[0].carNumber;
                this.specNo = UpgradeMgr.instance.Cars[TournamentGarageMgr.instance.swapCarNumber].getSpec();
                TournamentGarageMgr.instance._CarSpecBar.slider.sliderValue = 0.0f;
                TournamentGarageMgr.instance._CarSpecBar.swapSpec(this.specNo);
                TournamentGarageMgr.instance.swapAfterFade();
                TournamentGarageMgr.instance._CarBuyMenu.updateInfoAfter(0.0f);
                TournamentGarageMgr.instance._CarBuyMenu.Show();
                break;
            case 3:
                print("Returning not bought Car");
                // Same car selection as case 2, but with no cash grant or career change. The cash
                // button shows the existing total.
                TournamentGarageMgr.instance._MenuState = TournamentGarageMgr.MenuState.BuyFirstCarsOpen;
                TournamentGarageMgr.instance._CashButton.Show(CashMgr.getTotalCash());
                this._specialState = 0;
                TournamentGarageMgr.instance._GarageCameraController.SwitchToSpinCamStatsOpen();
                UpgradeCarNode[] list2 = TournamentGarageMgr.instance._ManufacturerLists.GetCurrentList();
                TournamentGarageMgr.instance._CarBuyMenu.car = list2[0];
                TournamentGarageMgr.instance.swapCarNumber = list2[0].carNumber;
                this.specNo = UpgradeMgr.instance.Cars[TournamentGarageMgr.instance.swapCarNumber].getSpec();
                TournamentGarageMgr.instance._CarSpecBar.slider.sliderValue = 0.0f;
                TournamentGarageMgr.instance._CarSpecBar.swapSpec(this.specNo);
                TournamentGarageMgr.instance.swapAfterFade();
                TournamentGarageMgr.instance._CarBuyMenu.updateInfoAfter(0.0f);
                TournamentGarageMgr.instance._CarBuyMenu.Show();
                break;
            case 4:
                TournamentCard.instance.Hide();
                // Slides the tournaments card right by RightOffSet over 0.5 s while the menu state
                // returns to Main.
                HOTween.To(TournamentGarageMgr.instance.TournamentsCard, 0.5f, new TweenParms().Prop("localPosition", Vector3.right * TournamentGarageMgr.instance.RightOffSet).Ease(EaseType.EaseOutExpo).Delay(0.0f));
                TournamentGarageMgr.instance._MenuState = TournamentGarageMgr.MenuState.Main;
                this._specialState = 0;
                TournamentGarageMgr.instance.hideStandingsCover();
                TournamentGarageMgr.instance.Menu_CareerMain.enableNow();
                TournamentGarageMgr.instance.ShowMainBar(0.5f);
                break;
            case 5:
                TournamentCard.instance.Hide();
                HOTween.To(TournamentGarageMgr.instance.TournamentsCard, 0.5f, new TweenParms().Prop("localPosition", Vector3.right * TournamentGarageMgr.instance.RightOffSet).Ease(EaseType.EaseOutExpo).Delay(0.0f));
                int goldB = TournamentMgr.instance.SelectedTournament.GoldenBallPrize;
                // The golden-ball prize drops to 0 once the tournament's winCount exceeds 1. For
                // example, winCount 2 gives 0 balls, while the coin prize is still shown in full.
                if (TournamentMgr.instance.SelectedTournament.winCount > 1)
                {
                    DDebugger.LogError("Already Won");
                    goldB = 0;
                }
                TournamentGarageMgr.instance._TrophyScreen._BallMessage.amount = goldB;
                TournamentGarageMgr.instance._TrophyScreen._CoinMessage.amount = TournamentMgr.instance.SelectedTournament.Prize;
                // Each label shows its amount with an x in front, so an amount of 3 reads x3.
                TournamentGarageMgr.instance._TrophyScreen._BallMessage.label.text = "x" + TournamentGarageMgr.instance._TrophyScreen._BallMessage.amount.ToString();
                TournamentGarageMgr.instance._TrophyScreen._CoinMessage.label.text = "x" + TournamentGarageMgr.instance._TrophyScreen._CoinMessage.amount.ToString();
                TournamentGarageMgr.instance._TrophyMgr.Show(TournamentMgr.instance.SelectedTournament.trophyID);
                TournamentGarageMgr.instance._TrophyScreen.Show();
                this._specialState = 0;
                print("TournamentsCollectingTrophy");
                TournamentGarageMgr.instance._MenuState = TournamentGarageMgr.MenuState.TournamentsCollectingTrophy;
                TournamentGarageMgr.instance._CashButton.ChangeTotalCash(true, true, false, false, 1f);
                break;
            case 6:
                this._specialState = 0;
                print("Bought First Car");
                TournamentGarageMgr.instance._GarageCameraController.SwitchToAnimation();
                TournamentGarageMgr.instance.Menu_CareerMain.enableNow();
                // The main panel slides back to its zero position over 0.4 s, after a 0.4 s delay.
                HOTween.To(TournamentGarageMgr.instance.MainPanel, 0.4f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo).Delay(0.4f));
                TournamentGarageMgr.instance._CarBuyMenu.Hide();
                TournamentGarageMgr.instance.ShowMainBar(1f);
                break;
            case 7:
                this._specialState = 0;
                TournamentGarageMgr.instance.HideMainBar(0f);
                TournamentGarageMgr.instance.ChangeTeamNameFirst();
                break;
            case 8:
                this._specialState = 0;
                TournamentGarageMgr.instance._Blinkers.TournamentsMenu.Blink(10f);
                break;
            case 9:
                this._specialState = 0;
                // Cases 9 and 10 hand off to their own coroutines, which carry their waits.
                this.StartCoroutine(this.backAfter());
                break;
            case 10:
                this._specialState = 0;
                this.StartCoroutine(this.backAfterMainMenu());
                break;
        }
    }

    private void ProcessSpecialStage2()
    {
        DDebugger.LogError("Needs limp");
    }

    private IEnumerator ReShow()
    {
        // Checks once per frame, so the re-show starts only after setClosed2 has run.
        while (this._state != GarageMessage.state.Closed)
            yield return null;
        this.Show();
    }

    private IEnumerator backAfter()
    {
        DDebugger.LogError("backAfter");
        // Only in the challenge view does it wait 1 s and press back. The menu-button highlighting
        // below runs in every case.
        if (TournamentGarageMgr.instance._MenuState == TournamentGarageMgr.MenuState.ChallengeOpen)
        {
            yield return new WaitForSeconds(1f);
            TournamentGarageMgr.instance.BackButtonCallBack();
        }
        TournamentGarageMgr.instance._MenuButtons.CarMenu.HighLight();
        TournamentGarageMgr.instance._MenuButtons.StatsMenu.Disable();
        TournamentGarageMgr.instance._MenuButtons.ChallengesMenu.Disable();
        TournamentGarageMgr.instance._MenuButtons.TournamentsMenu.Disable();
    }

    private IEnumerator backAfterMainMenu()
    {
        DDebugger.LogError("backAfter");
        // Presses back three times. Each press comes at least 0.8 s after the previous one and
        // only once MenuBusy is false. The back button is hidden 0.8 s after the last press.
        TournamentGarageMgr.instance.BackButtonCallBack();
        yield return new WaitForSeconds(0.8f);
        while (TournamentGarageMgr.instance.MenuBusy)
            yield return null;
        TournamentGarageMgr.instance.BackButtonCallBack();
        yield return new WaitForSeconds(0.8f);
        while (TournamentGarageMgr.instance.MenuBusy)
            yield return null;
        TournamentGarageMgr.instance.BackButtonCallBack();
        yield return new WaitForSeconds(0.8f);
        TournamentGarageMgr.instance.HideBackButton();
    }

    private void updateInfo()
    {
        // Copies the stored strings onto the labels, with both button labels getting the same
        // text.
        this.MessageField.text = this.MessageText;
        this.MessageTitleField.text = this.MessageTitle;
        this.ButtonTitleField.text = this.ButtonText;
        this.ButtonTitleField2.text = this.ButtonText;
    }

    private void OnOff(GameObject obj, bool active)
    {
    }

    private IEnumerator waitAndHide(float delay)
    {
        yield return new WaitForSeconds(delay);
        this.hidden = true;
    }
}
