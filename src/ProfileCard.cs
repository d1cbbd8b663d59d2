/*
 * Drives the player's profile card: a panel that slides in from x 2000 with its main and stage
 * tabs, shows overall progress statistics and hosts tournament info sections that switch with
 * their own animations. Show toggles the card and refreshes the statistics each time; opening and
 * closing build fresh auto-killed HOTween sequences whose last callbacks set _state to Open or
 * Closed. While the card is closed its internal UI panels are told not to update, and opening
 * switches them back on. The static instance is set in Awake and cleared on destroy.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class ProfileCard : MonoBehaviour {

      public static ProfileCard instance;

      public int code;

      [HideInInspector]
      public float tempEnd = 0;

      /// <summary>
      /// Gates Show and OpenFixtures; Moving lasts from Show until the last tween of the running
      /// sequence fires its callback.
      /// </summary>
      public state _state = state.Closed;
      private Sequence sequence;
      private Sequence closeSequence;

      public Transform MainTab;
      public Transform stageTabs;
      public Transform FixturesTab;

      public UILabel TitleLabel;

      public UIFilledSprite progressSprite;
      public UILabel progressLabel;

      public UILabel teamName;

      public BoxCollider cover;

      public int[] requiredCars;

      public MenuButton Button_nextMatch;
      public MenuButton Button_Fixtures;
      public MenuButton Button_Groups;
      public MenuButton Button_Quit;

      public TournamentOverViewTable _TournamentOverViewTable;

      public GameObject GroupButton;
      public GameObject TableButton;

      public UITable tabsTable;

      public Transform BigTitleHook;

      public UILabel BigTitleLabel;

      public UIPanel[] InternalPanels;

      public bool EnableInternalPanelsNow = false;

      /// <summary>
      /// temp holds the info section currently shown, and Open holds the one being closed while
      /// OpenFixtures switches sections.
      /// </summary>
      public TournamentCardInfo temp;
      public TournamentCardInfo Open;
      public TournamentCardInfo FixturesInfo;

      public GameObject StatsBar;

      public Transform StatsBarHook;

      public UITable StatsTable;

      public UILabel OverallPercentLabel;
      public UILabel OverallPercentChallengesLabel;
      public UILabel OverallChallengesLabel;
      public UILabel OverallCarsOwned;
      public UILabel OverallTrophys;
      
      public UILabel GoldTotalLabel;
      public UILabel SilverTotalLabel;
      public UILabel BronzeTotalLabel;
      public UILabel GoalDifLabel;

      public WMG_Axis_Graph graph;


      public enum state { Closed, Moving, Open }

      void OnDestroy()
      {
          instance = null;
      }

      /// <summary>
      /// Progress weighs three sources: each trophy counts 20, each gold, silver or bronze medal 1
      /// and each bought car 1, against 20 per tournament in the first tournament set, 3 per
      /// challenge and 1 per car. For example 2 trophies, 12 medals and 3 cars against 10
      /// tournaments, 10 challenges and 15 cars give 55 of 245, shown as 22.4%, and the academy
      /// figure of 12 of 30 shows as 40%.
      /// </summary>
      void updateStats()
      {
          
          teamName.text = TournamentMgr.instance.customPlayersTeamName;
          

          int passedTotal = ( TournamentMgr.instance.trophyTotal*20) + 
                  ( ChallengeMgr.instance.totalGoldCount +  ChallengeMgr.instance.totalSilverCount  +  ChallengeMgr.instance.totalBronzeCount)
                      + (UpgradeMgr.instance.totalBought);
      
          int passedMAX = ((TournamentMgr.instance.TournamentSets[0].Tournaments.Length ) * 20)  + (ChallengeMgr.instance.totalChallengeCount*3)
                        + (UpgradeMgr.instance.totalCars );



                OverallTrophys.text =  Language.Get("Trophies", "STATS") + " : " + (TournamentMgr.instance.trophyTotal).ToString() + "/" +  (TournamentMgr.instance.TournamentSets[0].Tournaments.Length).ToString();


      OverallChallengesLabel.text =   Language.Get("Academy", "STATS")+ " : " +  (ChallengeMgr.instance.totalPassCount).ToString() + "/" +  (ChallengeMgr.instance.totalChallengeCount).ToString();
    
                OverallCarsOwned.text =  Language.Get("CarsOwned", "STATS") +" : " + 
                                     (UpgradeMgr.instance.totalBought).ToString() + "/" + 
                                     (UpgradeMgr.instance.totalCars).ToString();


         // The medal labels carry no localized prefix, only " : " and a count over the number of
         // challenges.
         GoldTotalLabel.text = " : " + ChallengeMgr.instance.totalGoldCount.ToString() + "/" +  (ChallengeMgr.instance.totalChallengeCount).ToString();  
         SilverTotalLabel.text = " : " + ChallengeMgr.instance.totalSilverCount.ToString() + "/" + (ChallengeMgr.instance.totalChallengeCount).ToString();  
         BronzeTotalLabel.text = " : " + ChallengeMgr.instance.totalBronzeCount.ToString()+ "/" + (ChallengeMgr.instance.totalChallengeCount).ToString();  


           float tempTotalpassed = (passedTotal);
            float tempTotalMax = (passedMAX);


      float tempTotalChallengesPassed = ( ChallengeMgr.instance.totalGoldCount +  ChallengeMgr.instance.totalSilverCount  +  ChallengeMgr.instance.totalBronzeCount);
      float tempTotalChallengesMax = (ChallengeMgr.instance.totalChallengeCount*3);



      float percentageChallenges = ((tempTotalChallengesPassed / tempTotalChallengesMax) * 100);
      float percentageTotal = ((tempTotalpassed / tempTotalMax) * 100);


     // The "#.#" format keeps at most one decimal place and drops a trailing zero, so 40.0 shows
     // as 40.
     string text = percentageChallenges.ToString("#.#");

     OverallPercentChallengesLabel.text = text + "%";


     string text1 = percentageTotal.ToString("#.#");

     OverallPercentLabel.text = text1 + "%";

      }
      /// <summary>
      /// Parks the card at x 2000 with its tabs in the same layout that Close animates back to, and
      /// stops the internal panels from updating until the card opens.
      /// </summary>
      void Awake()
      {
          instance = this;
          transform.localPosition = new Vector3 (2000,-46, 0);
          MainTab.localPosition = Vector3.zero;
          stageTabs.localPosition = Vector3.left * 130;
          FixturesTab.localPosition = Vector3.left * 700;

          DisableInternalPanels();

      }

      /// <summary>
      /// Unity runs this coroutine as Start: one second later it fills the statistics labels and
      /// builds the stat bars under StatsBarHook, then waits another second before asking
      /// StatsTable to lay them out.
      /// </summary>
      IEnumerator Start()
      {
      
          yield return new WaitForSeconds(1);

          updateStats();

          // Creates one bar for each stat enum value from 1 to 14; value 0 is skipped.
          for (int i = 1; i < 15 ; i++)
          {
              GameObject newStatGO = Instantiate(StatsBar) as GameObject;
              StatsBar statBar = newStatGO.GetComponent<StatsBar>();
                    statBar.stat = (StatsBar.Stats)i;
              Transform newTran = newStatGO.transform;

                    newTran.parent = StatsBarHook;
                    newTran.localPosition = Vector3.one;
                    newTran.localScale = Vector3.one;

                    newStatGO.name = statBar.stat.ToString();

          }


          yield return new WaitForSeconds(1);

          StatsTable.repositionNow = true;


      }

      void setup()
      {
        
      }

      /// <summary>
      /// Highlights the next-match button, opens FixturesInfo as the visible section and builds the
      /// opening sequence. The slide, main tab and stage tab tweens all start at 0.05 and last
      /// 0.75, so sequence.duration is 0.8 and the closing 0.1 second tween calls setOpen about 0.9
      /// seconds after Play.
      /// </summary>
      void ShowStart ()
      {
      if (Button_Groups.gameObject)
      {
         Button_Groups.UnHighLight();
      }
      
      
         Button_Fixtures.UnHighLight();
         Button_nextMatch.HighLight();

         print ("ShowStart");

          MenuSounds.instance.SwapMenu.Play();
        temp = FixturesInfo;
        temp.Open ();
            // AutoKill is on, so every opening builds a new sequence instead of replaying an old
            // one.
            sequence = new Sequence (new SequenceParms().AutoKill (true));



            sequence.Insert(0,    HOTween.To (this, 0.01f,
                                              new TweenParms ()
                                              .Prop ("tempEnd", 1)
                                              .Ease (EaseType.EaseInOutExpo)
                                              .OnStart (updateInfo)
                                              .OnRewinded (setClosed)));
         float dur = 0.75f;


         sequence.Insert(0.05f, HOTween.To (transform,dur,
                                              new TweenParms ()
                                              .Prop ("localPosition",  new Vector3(0,-46,0))
                                              .Ease (EaseType.EaseInOutExpo)));
                    
                      

         sequence.Insert(0.05f, HOTween.To (MainTab,dur,
                                              new TweenParms ()
                                              .Prop ("localPosition", new Vector3(-320,0,0))
                                              .Ease (EaseType.EaseInOutExpo)));

         sequence.Insert(0.05f, HOTween.To (stageTabs,dur,
                                              new TweenParms ()
                                              .Prop ("localPosition",  Vector3.zero)
                                              .Ease (EaseType.EaseInOutExpo)));


            sequence.Insert(sequence.duration,    HOTween.To (this, 0.1f,
                                              new TweenParms ()
                                              .Prop ("tempEnd", 1)
                                              .Ease (EaseType.EaseInOutExpo)

                                              .OnComplete (setOpen)));
      sequence.Play();
        
      }

      /// <summary>
      /// Returns when the card was never opened. Otherwise the opening sequence is paused where it
      /// stands and a new close sequence tweens everything back from its current position.
      /// </summary>
      void Close ()
      {
            if (sequence == null)
            {
              return;
            }

      if (Button_Groups.gameObject)
      {
         Button_Groups.UnHighLight();
      }
      
        Button_Fixtures.UnHighLight();
        Button_nextMatch.UnHighLight();
       MenuSounds.instance.SwapMenuBack.Play();
              sequence.Pause();
               closeSequence = new Sequence (new SequenceParms().AutoKill (true));


            
         closeSequence.Insert(0,    HOTween.To (this, 0.01f,
                                              new TweenParms ()
                                              .Prop ("tempEnd", 1)
                                              .Ease (EaseType.EaseInOutExpo)));
         float dur = 0.5f;


         closeSequence.Insert(0, HOTween.To (transform,dur,
                                              new TweenParms ()
                                              .Prop ("localPosition",  new Vector3(2000,-46,0))
                                              .Ease (EaseType.EaseInExpo)));
                    
                      

         closeSequence.Insert(0, HOTween.To (MainTab,dur,
                                              new TweenParms ()
                                              .Prop ("localPosition", Vector3.zero)
                                              .Ease (EaseType.EaseInOutExpo)));

         closeSequence.Insert(0, HOTween.To (stageTabs,dur,
                                              new TweenParms ()
                                              .Prop ("localPosition",  new Vector3(-130,0,0))
                                              .Ease (EaseType.EaseInOutExpo)));

                      



            // All close tweens last 0.5, so this last tween starts at 0.5 and its setClosed
            // callback fires about one second after Close.
            closeSequence.Insert(closeSequence.duration,    HOTween.To (this, 0.5f,
                                              new TweenParms ()
                                              .Prop ("tempEnd", 1)
                                              .Ease (EaseType.EaseInOutExpo)

                                              .OnComplete (setClosed)));
     closeSequence.Play ();
      }

      void setOpen()
      {
          DDebugger.LogError("TOurnament card setOpen");
           _state = state.Open;
      }

      void setClosed()
      {
          _state = state.Closed;
          DisableInternalPanels();
      }

      
      void Update()
      {
           
               // Consumed once: a true value enables the internal panels on the next frame and is
               // reset, so it must be set again for another request.
               if (EnableInternalPanelsNow)
               {
                    EnableInternalPanelsNow = false;
                    EnableInternalPanels();
               }
      }

      /// <summary>
      /// Clears both DontUpdate and SingleUpdate on every internal panel, while
      /// DisableInternalPanels sets only DontUpdate.
      /// </summary>
      public void EnableInternalPanels()
      {
          DDebugger.LogError ("EnableInternalPanels TOURNAMENT CARD");
          for (int i =0; i < InternalPanels.Length; i++)
          {
              InternalPanels[i].DontUpdate = false;
              InternalPanels[i].SingleUpdate = false;

          }
      }

      public void DisableInternalPanels()
      {
           for (int i =0; i < InternalPanels.Length; i++)
          {
              InternalPanels[i].DontUpdate = true;
          }
      }

      /// <summary>
      /// Acts as a toggle: from Closed it opens the card and enables its panels, from Open it hides
      /// it, and from Moving it only refreshes the statistics. The Open check cannot fire right
      /// after opening, since _state has just become Moving.
      /// </summary>
      public void Show ()
      {
      updateStats();
          print ("CARD Show");
             
          if (_state == state.Closed)
          {
              _state = state.Moving;
              ShowStart ();
              EnableInternalPanels();
           
          }
          if (_state == state.Open)
          {
              _state = state.Moving;
             Hide ();
          }
      }

      /// <summary>
      /// Closes the fixtures section along with the card; _state keeps its value until the close
      /// sequence calls setClosed.
      /// </summary>
      public void Hide ()
      {
           DDebugger.LogError ("Hide");
        
            FixturesInfo.Close ();
            Close ();
            
      }

      IEnumerator ReShow()
      {
          while (_state != state.Closed)
          {
             yield return null;
          }
          Show();
      }

     public void updateInfo()
     {
        
     }

   /// <summary>
   /// Switches sections only when the card is open and FixturesInfo is not mid-animation. The
   /// section in temp is closed and kept in Open, FixturesInfo becomes the next section, and
   /// waitForClose opens it once the closing one reports Closed.
   /// </summary>
   public void OpenFixtures ()
     {
        print ("OpenFixtures");

        if (_state != state.Open)
        {
            return;
        }
        
        if (FixturesInfo._state == TournamentCardInfo.state.Moving)
        {
                return;
        }

      
      if (Button_Groups.gameObject)
      {
         Button_Groups.UnHighLight();
      }
     
        Button_Fixtures.HighLight();
        Button_nextMatch.UnHighLight();
        MenuSounds.instance.SwapMenuBack.Play();
        Open = temp;
        Open.Close ();
        temp = FixturesInfo;
        StartCoroutine (waitForClose());
     }

      IEnumerator waitForClose ()
     {
        while (Open._state != TournamentCardInfo.state.Closed)
        {
           yield return null;
        }
            MenuSounds.instance.SwapMenu.Play();
        temp.Open ();
     }

}
