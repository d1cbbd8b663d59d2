/*
 * Slides a pause panel in and out with one reusable HOTween sequence, and sends the panel's
 * resume, quit, control-editing and track-skip actions to the match GUI, input and music managers.
 * The sequence is built on the first Show, played forward to open and backwards to close, and its
 * callbacks move _state between Closed, Moving and Open. Show acts only from Closed and Hide only
 * from Open, so calls made during an animation are ignored. Opening also refreshes the artist and
 * track labels after a short delay.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class PauseMenu : MonoBehaviour {

	  public UILabel MusicTrackLable;
      public UILabel MusicBandLable;

      [HideInInspector]
      public float tempEnd = 0;

      /// <summary>
      /// Show and Hide set Moving before playing, and only the sequence callbacks setOpen and
      /// setClosed leave it, so every action that checks for Open does nothing while the panel
      /// animates.
      /// </summary>
      public state _state = state.Closed;
      private Sequence sequence;
      /// <summary>
      /// True while a label refresh coroutine is pending, so repeated updateInfo calls start at
      /// most one at a time.
      /// </summary>
      private bool changing = false;


      public enum state { Closed, Moving, Open }

      /// <summary>
      /// Acts only when fully open. The match GUI callback runs at once, but the input controls
      /// return 0.7 seconds later through ResumeAfter, while the 0.95 second close animation is
      /// nearly done.
      /// </summary>
      void Resume()
      {
           print("PauseMenu Resume");
         if (_state == state.Open)
         {
             print ("Resume");
             Hide ();
             StartCoroutine(ResumeAfter());
            MatchGUIMgr.instance.ResumeCallBack();
             
         }
      }

    IEnumerator ResumeAfter()
         {
           print("PauseMenu ResumeAfter");
           yield return new WaitForSeconds(0.7f);
           InputMgr.instance.Show ();

         }

      void EditControls()
      {
          print("PauseMenu EditControls");
        if (_state ==  state.Open)
        {
            print ("EditControls");
            StartCoroutine(EditControlsAfter());

        }
      }

    IEnumerator EditControlsAfter()
        {
              print("PauseMenu EditControlsAfter");
              // Hides the panel first and gives the close animation 0.5 seconds before the control
              // options appear.
              Hide ();
              yield return new WaitForSeconds(0.5f);



              MatchGUIMgr.instance.ShowControlOptionsIOS();

             // With H2HMode 0 a single control panel is watched; any other value waits for the P1
             // panel and then the P2 panel, so both must be closed before the menu reopens.
             if (DData.GetInt("H2HMode") == 0)
             {
                  while ((MatchGUIMgr.instance._ControlOptionsIOS._state != ControlOptionsIOS.state.Closed))
                  {
                      yield return null;
                  }
             }
             else
             {
                while ((MatchGUIMgr.instance._ControlOptionsIOSP1._state != ControlOptionsIOS.state.Closed))
                  {
                      yield return null;
                  }

                while ((MatchGUIMgr.instance._ControlOptionsIOSP2._state != ControlOptionsIOS.state.Closed))
                  {
                      yield return null;
                  }
             }

                // Show plays only from Closed, so the panel reopens here only if the backwards
                // play has already reached the start.
                Show ();
            
        }

        IEnumerator waitTillFinishEdit()
        {
           while (InputMgr.instance.Editing)
           {
             yield return null;
          }
            print ("waitTillFinishEdit");
            Show ();
        }

      /// <summary>
      /// Clears MatchSettings.quickRestart before starting the close animation and handing control
      /// to MatchGUIMgr.QUIT.
      /// </summary>
      void Quit()
      {
         if (_state == state.Open)
         {
             MatchSettings.quickRestart = false;
           print("Quit");
           Hide ();
           MatchGUIMgr.instance.QUIT();
         }
      }

      void Setup()
      {
        // AutoKill is off so the sequence survives completion and can be replayed forward and
        // backwards on every Show and Hide.
        sequence = new Sequence (new SequenceParms().AutoKill (false));

        transform.localPosition = Vector3.down * 1580;

            // A near-instant tween of tempEnd at time 0 carries two callbacks: OnStart refreshes
            // the music labels as opening begins, and OnRewinded marks the panel Closed when a
            // backwards play reaches the start.
            sequence.Insert(0,    HOTween.To (this, 0.01f,
                                              new TweenParms ()
                                              .Prop ("tempEnd", 1)
                                              .Ease (EaseType.EaseInOutExpo)
                                              .OnStart (updateInfo)
                                              .OnRewinded (setClosed)));



            sequence.Insert(0,    HOTween.To (transform, 0.85f,
                                              new TweenParms ()
                                              .Prop ("localPosition",  Vector3.zero)
                                              .Ease (EaseType.EaseInOutExpo)));
                      



            // Inserted at sequence.duration, which is 0.85 after the slide, so setOpen fires when
            // this 0.1 second tween completes, about 0.95 seconds after PlayForward.
            sequence.Insert(sequence.duration,    HOTween.To (this, 0.1f,
                                              new TweenParms ()
                                              .Prop ("tempEnd", 1)
                                              .Ease (EaseType.EaseInOutExpo)

                                              .OnComplete (setOpen)));
        
      }

      void setOpen()
      {
          MatchSettings.quickRestart = false;
           _state = state.Open;
      }

      void setClosed()
      {
          
           _state = state.Closed;
      }

      /// <summary>
      /// Builds the sequence on first use; Setup also moves the panel to 1580 units below the
      /// origin, which is where a backwards play returns it.
      /// </summary>
      public void Show ()
      {
          print ("PauseMenu show");
          if (sequence == null)
          {
            Setup();

          }
          

          if (_state != state.Closed)
          {
            return;
          }
          _state = state.Moving; 
          sequence.PlayForward();
      }

      public void Hide ()
      {
          print("PauseMenu Hide");
          if (_state != state.Open)
          {
            return;
          }
          _state = state.Moving; 
          sequence.PlayBackwards();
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
        print ("PauseMenu updateInfo");
        if (!changing)
        {
            if (MusicMgr.instance)
            {
                changing = true;
                StartCoroutine(waitAndUpdateInfo());
            }
        }
     }
    /// <summary>
    /// After 0.1 seconds copies the current track's artist and name into the labels, or blanks both
    /// when there is no current track. changing is cleared only on the branch that finds a MusicMgr
    /// instance.
    /// </summary>
    IEnumerator waitAndUpdateInfo()
    {
     
        yield return new WaitForSeconds(0.1f);
            print ("PauseMenu waitAndUpdateInfo");

          if (MusicMgr.instance)
            {
                if (MusicMgr.instance.currentTrack)
                {
                    MusicBandLable.text = MusicMgr.instance.currentTrack.artistName;
                    MusicTrackLable.text = MusicMgr.instance.currentTrack.trackName;
                }
                else
                {
                    MusicBandLable.text = string.Empty;
                    MusicTrackLable.text = string.Empty;
                }
                 changing = false;
            }
            else
            {
                print("MusicMgr.instance");
            }
    }

    /// <summary>
    /// Skips to the next track and schedules a label refresh, which reads the current track 0.1
    /// seconds later.
    /// </summary>
    void SkipTrack()
    {
        print("PauseMenu SkipTrack");
  
       

        if (MusicMgr.instance)
        {
                
                MusicMgr.instance.SkipTrack();
                updateInfo();
        }
    }

}
