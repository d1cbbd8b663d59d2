/*
 * Holds the current steering, throttle, brake, handbrake and boost values for two cars in a static
 * instance, written by input components through the setters or fields and read back through the
 * getters. Start chooses and instantiates the input prefab: on Android or iPhone the single-player
 * or multiplayer touch prefab according to the stored H2HMode value, elsewhere the keyboard
 * prefab. The show, hide and edit methods forward to whichever touch component exists and do
 * nothing when it is absent. Update turns the showNow and _EditNow flags into one-shot calls.
 */
using UnityEngine;
using System.Collections;

public class InputMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; if several exist, the last one to wake wins.
    /// </summary>
    public static InputMgr instance;
    //INPUT
    public float Car1Steering;
    public float Car1Throttle;
    public float Car1Breaking;
    public float Car1HandBrake;
    public float Car1Boost;

    public float Car2Steering;
    public float Car2Throttle;
    public float Car2Breaking;
    public float Car2HandBrake;
    public float Car2Boost;





    public GameObject KeyBoardInput;
    public GameObject TouchSinglePlayerInput;
    public GameObject TouchMultiPlayerInput;
    public InputTouchSinglePlayer _InputTouchSinglePlayer;
    public InputTouchMultiplayer _InputTouchMultiplayer;
    /// <summary>
    /// Copy of H2HMode taken in Start, before the garage-scene reset.
    /// </summary>
    public bool _2Player;
    public bool showNow;
    public bool _EditNow;
    bool spDebug = false;
    GameObject GO;

    /// <summary>
    /// Set by either Edit overload when the matching touch component is present; not cleared in
    /// this class.
    /// </summary>
    public bool Editing = false;
    // Use this for initialization
    void Awake()
    {
        instance = this;

    }

    /// <summary>
    /// Destroys the object created in Start and both touch components, then clears the fields.
    /// </summary>
    void OnDestroy()
    {
        instance = null;
        Destroy(GO);
        GO = null;

        Destroy(_InputTouchSinglePlayer);
        _InputTouchSinglePlayer = null;
        Destroy(_InputTouchMultiplayer);
        _InputTouchMultiplayer = null;


    }

    public void Hide()
    {
        print("Hide");

        if (_InputTouchSinglePlayer)
        {

            _InputTouchSinglePlayer.Hide();
        }

        if (_InputTouchMultiplayer)
        {

            _InputTouchMultiplayer.Hide();
        }

    }


    public void Show()
    {
        print("Show");

        if (_InputTouchSinglePlayer)
        {
            _InputTouchSinglePlayer.Show();
        }

        if (_InputTouchMultiplayer)
        {
            _InputTouchMultiplayer.Show();
        }

    }


    public void ShowGo()
    {
        print("ShowGo");

        if (_InputTouchSinglePlayer)
        {
            _InputTouchSinglePlayer.ShowGo();
        }

    }

    public void ShowBoost()
    {
        print("ShowGo");

        if (_InputTouchSinglePlayer)
        {
            _InputTouchSinglePlayer.ShowBoost();
        }

    }
    public void HideGo()
    {
        print("HideGo");

        if (_InputTouchSinglePlayer)
        {
            _InputTouchSinglePlayer.HideGo();
        }

    }
    public void HideGoGlow()
    {
        print("HideGo");

        if (_InputTouchSinglePlayer)
        {
            _InputTouchSinglePlayer.HideGoGlow();
        }

    }
    public void ShowStop()
    {
        print("ShowStop");

        if (_InputTouchSinglePlayer)
        {
            _InputTouchSinglePlayer.ShowStop();
        }

    }
    public void HideStop()
    {
        print("HideStop");

        if (_InputTouchSinglePlayer)
        {
            _InputTouchSinglePlayer.HideStop();
        }

    }
    public void HideStopGlow()
    {
        print("HideGo");

        if (_InputTouchSinglePlayer)
        {
            _InputTouchSinglePlayer.HideStopGlow();
        }

    }
    public void ShowSteer()
    {
        print("ShowSteer");

        if (_InputTouchSinglePlayer)
        {
            _InputTouchSinglePlayer.ShowSteer();
        }

    }
    public void HideSteer()
    {
        print("HideSteer");

        if (_InputTouchSinglePlayer)
        {
            _InputTouchSinglePlayer.HideSteer();
        }

    }
    public void HideSteerGlow()
    {
        print("HideSteer");

        if (_InputTouchSinglePlayer)
        {
            _InputTouchSinglePlayer.HideSteerGlow();
        }
    }



    public void Edit()
    {
        if (_InputTouchSinglePlayer)
        {
            Editing = true;
            _InputTouchSinglePlayer.Edit();
        }

    }

    public void Edit(int player)
    {
        if (_InputTouchMultiplayer)
        {
            Editing = true;
            _InputTouchMultiplayer.Edit(player);
        }

    }


    void Start()
    {
        Hide();
        GO = null;
        // _2Player is read before the reset below, so in the tournament garage scene it can be
        // true while the prefab choice sees 0.
        if (DData.GetInt("H2HMode") == 1)
        {
            _2Player = true;
        }
        else
        {
            _2Player = false;
        }

        // In the tournament garage scene H2HMode is forced to 0 in storage, so the touch branch
        // picks the single-player prefab.
        if (Application.loadedLevel == TournamentGarageMgr.SceneNumber)
        {
            DData.SetInt("H2HMode", 0);
        }

        // Touch prefabs are used only on Android and iPhone, and the GameGUI prefix is added to
        // the clone's name.
        if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
        {
            if (DData.GetInt("H2HMode") == 0)
            {
                GO = Instantiate(TouchSinglePlayerInput) as GameObject;
                _InputTouchSinglePlayer = GO.GetComponent<InputTouchSinglePlayer>();
                GO.name = "GameGUI" + GO.name;
            }
            else
            {
                GO = Instantiate(TouchMultiPlayerInput) as GameObject;
                _InputTouchMultiplayer = GO.GetComponent<InputTouchMultiplayer>();
                GO.name = "GameGUI" + GO.name;
            }
        }
        else
        {
            // spDebug starts false and is not changed in this class, so other platforms take the
            // keyboard branch.
            if (spDebug == true)
            {
                GO = Instantiate(TouchSinglePlayerInput) as GameObject;
                _InputTouchSinglePlayer = FindObjectOfType(typeof(InputTouchSinglePlayer)) as InputTouchSinglePlayer;

            }
            else
            {
                GO = Instantiate(KeyBoardInput) as GameObject;
                GO.name = "GameGUI" + GO.name;
            }
        }

    }

    /// <summary>
    /// Opens edit mode 3.2 s after the _EditNow request, for player 1 on the multiplayer touch
    /// input and on the single-player one; unlike Edit, it does not set Editing.
    /// </summary>
    IEnumerator EditNow()
    {
        yield return new WaitForSeconds(3.2f);
        if (_InputTouchMultiplayer)
        {
            _InputTouchMultiplayer.Edit(1);
        }

        if (_InputTouchSinglePlayer)
        {
            _InputTouchSinglePlayer.Edit();

        }

    }



    // Update is called once per frame
    void Update()
    {

        // Each flag is cleared before acting, so each request is handled once.
        if (showNow)
        {
            showNow = false;
            Show();
        }
        if (_EditNow == true)
        {

            _EditNow = false; StartCoroutine( EditNow());
        }


    }

    /// <summary>
    /// Plain accessors for the values; handbrake and boost are reached only through their public
    /// fields.
    /// </summary>
    public float getCar1Steering() { return Car1Steering; }

    public float getCar1Throttle() { return Car1Throttle; }

    public float getCar1Breaking() { return Car1Breaking; }

    public float getCar2Steering() { return Car2Steering; }

    public float getCar2Throttle() { return Car2Throttle; }

    public float getCar2Breaking() { return Car2Breaking; }

    public void setCar1Steering(float steering) { Car1Steering = steering; }

    public void setCar1Throttle(float throttle) { Car1Throttle = throttle; }

    public void setCar1Breaking(float breaking) { Car1Breaking = breaking; }

    public void setCar2Steering(float steering) { Car2Steering = steering; }

    public void setCar2Throttle(float throttle) { Car2Throttle = throttle; }

    public void setCar2Breaking(float breaking) { Car2Breaking = breaking; }
}
