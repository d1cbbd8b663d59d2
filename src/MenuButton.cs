/*
 * Drives a menu button through NGUI events: OnHover and OnPress tween the colors of each
 * configured color target and restore the configured scale targets. OnClick forwards the click as
 * a SendMessage call to a named method. The serializable helper classes hold per-target settings
 * from the inspector; Awake fills in default colors and presets and hides the scale targets.
 * Disable, ReEnable, HighLight and UnHighLight switch the button's state and tween colors to
 * match, and that state decides which color hover and release return to. The static DisableAll
 * flag stops OnClick, Send, OnPress and OnHover on every button.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Color settings for one target widget; each state change tweens the target's color to one of
/// these over Duration seconds.
/// </summary>
[System.Serializable]
public class MenuButtonColor
{
    public GameObject target;
    /// <summary>
    /// When not None, Awake replaces the default, disable, hover, pressed and highlight colors and
    /// the duration with the preset's values.
    /// </summary>
    public Preset _Preset;
    /// <summary>
    /// A preset of base colors for this target.
    /// <para>Gray : Uses grayscale colors (overrides your DefaultColor chosen)</para>
    /// <para>BlueGlow: A blue center glow for nav buttons (overrides your DefaultColor chosen)</para>
    /// <para>AddGlow: A centered glow for nav buttons that is additive (overrides your DefaultColor chosen)</para>
    /// <para>AddBlueGlow: A centered blue glow for nav buttons that is additive (overrides your DefaultColor chosen)</para>
    /// </summary>
    public enum Preset {None, Gray, BlueGlow, AddGlow, AddBlueGlow}
    public Color32 Hover;
    public Color32 Pressed;
    public bool Highlight;
    /// <summary>
    /// When set, hover and press leave this target's color alone; Disable, ReEnable and highlight
    /// changes still tween it.
    /// </summary>
    public bool dontAutoHighlight;
    public Color32 HighlightColor;
    /// <summary>
    /// Captured in Awake from the target's UIWidget color and then overridden by any preset; hover
    /// exit and release fall back to it.
    /// </summary>
    [HideInInspector]
    public Color32 DefaultColor;
    public bool Disable;
    public Color32 DisableColor;

    public float Duration = 0.2f;


}

/// <summary>
/// Scale settings for one target. Awake records its scale and shrinks it to zero; press, highlight
/// and hover while enabled restore it.
/// </summary>
[System.Serializable]
public class MenuButtonScale
{
    public GameObject target;

    public Vector3 AwakeScale;
    public Vector3 DefaultScale;
    public Transform targetTrans;

}

/// <summary>
/// Names the method that Send calls through SendMessage; a null target means the button's own
/// GameObject.
/// </summary>
[System.Serializable]
public class MenuButtonMessage
{
    public GameObject target;
    public string Function;
}


[System.Serializable]
public class MenuButtonAudio
{
    public GameObject target;
    public string Function;
}



public class MenuButton : MonoBehaviour
{
    /// <summary>
    /// Checked first by OnClick, Send, OnPress and OnHover, so setting it mutes every button at
    /// once.
    /// </summary>
    public static bool DisableAll = false;

    public static void ReEnableAllAfter()
    {
    }

    public GameObject icon;
    public UILabel label;
    public GameObject Background;
    /// <summary>
    /// A disabled button skips hover and press colors and plays the padlock sound instead of
    /// sending on click.
    /// </summary>
    public bool Disabled;
    /// <summary>
    /// Lets Send fire even while Disabled is set.
    /// </summary>
    public bool DisabledOverride;
    public bool Hightlighted;
    public MenuButtonColor[] MenuButtonColors;
    public MenuButtonScale[] MenuButtonScales;
    public MenuButtonMessage _MenuButtonMessage;
    /// <summary>
    /// DisableAfterPress locks the button after each send; with ReEnableAfter it unlocks again
    /// after ReEnableAfterSeconds.
    /// </summary>
    public bool DisableAfterPress;
    public bool ReEnableAfter;
    public float ReEnableAfterSeconds;
    public Blinkers blinker;

    /// <summary>
    /// Set when a press starts with more than one touch; OnClick then drops the click that ends
    /// that press.
    /// </summary>
    private bool badPress;

    void Awake()
    {
        // Scale targets start hidden at zero, and DefaultScale keeps the size they return to.
        for (int i = 0; i < MenuButtonScales.Length; i++)
        {
            if (MenuButtonScales[i].target != null)
            {
                MenuButtonScales[i].targetTrans = MenuButtonScales[i].target.transform;
                MenuButtonScales[i].DefaultScale = MenuButtonScales[i].targetTrans.localScale;
                MenuButtonScales[i].targetTrans.localScale = Vector3.zero;
            }
        }

        for (int i = 0; i < MenuButtonColors.Length; i++)
        {
            if (MenuButtonColors[i].target != null)
            {
                // The widget color is the default unless a preset below replaces it; with no
                // widget, the serialized DefaultColor stays.
                UIWidget Widget = MenuButtonColors[i].target.GetComponent<UIWidget>();
                if (Widget != null)
                {
                    MenuButtonColors[i].DefaultColor = (Color32)Widget.color;
                }

                if (MenuButtonColors[i]._Preset == MenuButtonColor.Preset.Gray)
                {
                    MenuButtonColors[i].DefaultColor = Color.white;
                    MenuButtonColors[i].DisableColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
                    MenuButtonColors[i].Hover = Color.white;
                    MenuButtonColors[i].Pressed = Color.gray;
                    MenuButtonColors[i].HighlightColor = Color.white;
                    MenuButtonColors[i].Duration = 0.2f;
                }

                if (MenuButtonColors[i]._Preset == MenuButtonColor.Preset.BlueGlow)
                {
                    // Clear default and disable colors keep the glow invisible until hover, press
                    // or highlight.
                    MenuButtonColors[i].DefaultColor = Color.clear;
                    MenuButtonColors[i].DisableColor =Color.clear;
                    MenuButtonColors[i].Hover = new Color(0.0f, 0.345f, 1.0f, 0.75f);
                    MenuButtonColors[i].Pressed = new Color(0.0f, 0.345f, 1.0f, 1.0f);
                    MenuButtonColors[i].HighlightColor = new Color(0.0f, 0.345f, 1.0f, 0.75f);
                    MenuButtonColors[i].Duration = 0.4f;
                }

                if (MenuButtonColors[i]._Preset == MenuButtonColor.Preset.AddGlow)
                {
                    MenuButtonColors[i].DefaultColor = Color.black;
                    MenuButtonColors[i].DisableColor = Color.black;
                    MenuButtonColors[i].Hover = Color.white;
                    MenuButtonColors[i].Pressed = Color.gray;
                    MenuButtonColors[i].HighlightColor = Color.white;
                    MenuButtonColors[i].Duration = 0.2f;
                }

                if (MenuButtonColors[i]._Preset == MenuButtonColor.Preset.AddBlueGlow)
                {
                    MenuButtonColors[i].DefaultColor = Color.black;
                    MenuButtonColors[i].DisableColor = Color.black;
                    MenuButtonColors[i].Hover = new Color(0.0f, 0.345f, 1.0f, 0.75f);
                    MenuButtonColors[i].Pressed = new Color(0.0f, 0.345f, 1.0f, 1.0f);
                    MenuButtonColors[i].HighlightColor = MenuButtonColors[i].Hover;
                    MenuButtonColors[i].Duration = 0.2f;
                }

            }
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Stops any blinking and tweens every color target to DisableColor; Hightlighted is left as it
    /// was.
    /// </summary>
    public void Disable()
    {
        if(blinker)
        {
            blinker.Stop();
        }

        Disabled = true;

        for (int i = 0; i < MenuButtonColors.Length; i++)
        {
            if (MenuButtonColors[i].target != null)
            {
                TweenColor.Begin(MenuButtonColors[i].target, MenuButtonColors[i].Duration, MenuButtonColors[i].DisableColor);

            }
        }
    }

    /// <summary>
    /// Returns colors to DefaultColor even when Hightlighted is set; calling HighLight again
    /// restores the highlight color.
    /// </summary>
    public void ReEnable()
    {
        if (blinker)
        {
            blinker.Stop();
        }

        Disabled = false;

        for (int i = 0; i < MenuButtonColors.Length; i++)
        {
            if (MenuButtonColors[i].target != null)
            {
                TweenColor.Begin(MenuButtonColors[i].target, MenuButtonColors[i].Duration, MenuButtonColors[i].DefaultColor);
            }
        }
    }

    private IEnumerator HighLightAfter(float time)
    {
        yield return new WaitForSeconds(time);
        HighLight();
    }

    /// <summary>
    /// Highlighting also clears Disabled, so the button can be pressed again. Afterward, hover exit
    /// and release return to HighlightColor instead of DefaultColor.
    /// </summary>
    public void HighLight()
    {
        Disabled = false;

        if (blinker)
        {
            blinker.Blink(3.0f);
        }

        Hightlighted = true;

        for (int i = 0; i < MenuButtonColors.Length; i++)
        {
            if (MenuButtonColors[i].target != null)
            {
                TweenColor.Begin(MenuButtonColors[i].target, MenuButtonColors[i].Duration, MenuButtonColors[i].HighlightColor);
            }
        }

        // Scale targets are restored only once Awake has cached their transform.
        for (int i = 0; i < MenuButtonScales.Length; i++)
        {
             if (MenuButtonScales[i].target != null)
            {
                if (MenuButtonScales[i].targetTrans)
                { 
                    MenuButtonScales[i].targetTrans.localScale = MenuButtonScales[i].DefaultScale;
                }
            }
        }
    }

    /// <summary>
    /// Undoes HighLight's colors and blinking; scale targets stay at DefaultScale rather than going
    /// back to zero.
    /// </summary>
    public void UnHighLight()
    {
        if (blinker)
        {
            blinker.Stop();
        }

        Hightlighted = false;

        for (int i = 0; i < MenuButtonColors.Length; i++)
        {
            if (MenuButtonColors[i].target != null)
            {
                TweenColor.Begin(MenuButtonColors[i].target, MenuButtonColors[i].Duration, MenuButtonColors[i].DefaultColor);
            }
        }

        for (int i = 0; i < MenuButtonScales.Length; i++)
        {
            if (MenuButtonScales[i].target != null)
            {
                MenuButtonScales[i].targetTrans.localScale = MenuButtonScales[i].DefaultScale;
            }
        }
    }

    void OnClick()
    {
        if (DisableAll)
        {
            return;
        }


        // Clicks are dropped while more than one touch is down.
        if (Input.touchCount > 1)
        {
            return;
        }

        if (badPress)
        {
            return;
        }

        // DisabledOverride lets a disabled button still send; otherwise a locked click only plays
        // the padlock sound.
        if (Disabled == false || DisabledOverride == true)
        {
            Send();
        }
        else
        {
            if (MenuSounds.instance)
            {
                MenuSounds.instance.Padlock.Play();
            }
        }
    }


    /// <summary>
    /// Public, so it repeats OnClick's guards for callers that reach it directly.
    /// </summary>
    public void Send()
    {
        if (DisableAll)
        {
            return;
        }

        if (Input.touchCount > 1)
        {
            return;
        }

        if (Disabled == true && DisabledOverride == false)
        {
            return;
        }

        if (string.IsNullOrEmpty(_MenuButtonMessage.Function))
        {
            return;
        }

        // A missing target is replaced by this GameObject and kept for later sends.
        if (_MenuButtonMessage.target == null)
        {
            _MenuButtonMessage.target = gameObject;
        }

		// Passes this button's GameObject as the argument; DontRequireReceiver turns a target
		// without the method into a silent no-op.
		_MenuButtonMessage.target.SendMessage(_MenuButtonMessage.Function, gameObject, SendMessageOptions.DontRequireReceiver);

        if (DisableAfterPress)
        {
            Disable();
        }

        // Runs after the optional Disable, so DisableAfterPress together with ReEnableAfter locks
        // the button for ReEnableAfterSeconds.
        if (ReEnableAfter)
        {
            StartCoroutine(ReEnableAfter_(ReEnableAfterSeconds));
        }
    }

    private IEnumerator ReEnableAfter_(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        ReEnable();
    }

    public virtual void OnPress(bool isPressed)
    {
        if (DisableAll)
        {
            return;
        }


        // Only a press that starts with several touches marks the press bad; any other press
        // start clears the flag, so the release keeps it for the click that follows.
        if (isPressed && Input.touchCount > 1)
        {
            badPress = true;
            return;
        }

        if (isPressed)
        {
            badPress = false;
        }

        // A disabled button skips color feedback and sound but still restores its scale targets
        // below.
        if (!Disabled)
        {
            {

                for (int i = 0; i < MenuButtonColors.Length; i++)
                {
                    if (MenuButtonColors[i].target != null)
                    {

                        if (MenuButtonColors[i].dontAutoHighlight == false)
                        {
                            if (!Hightlighted)
                            {
                                // Press shows Pressed. Release shows Hover while the pointer is
                                // still over the button, otherwise DefaultColor; for example,
                                // releasing outside returns to DefaultColor.
                                TweenColor.Begin(MenuButtonColors[i].target, MenuButtonColors[i].Duration, isPressed ? MenuButtonColors[i].Pressed : UICamera.IsHighlighted(gameObject) ? MenuButtonColors[i].Hover : MenuButtonColors[i].DefaultColor);

                            }
                            else
                            {
                                // Same choice, except that a highlighted button falls back to
                                // HighlightColor, so a release keeps the highlight.
                                TweenColor.Begin(MenuButtonColors[i].target, MenuButtonColors[i].Duration, isPressed ? MenuButtonColors[i].Pressed : UICamera.IsHighlighted(gameObject) ? MenuButtonColors[i].Hover : MenuButtonColors[i].HighlightColor);

                            }
                        }


                    }
                }
            }

            if (isPressed)
            {
                if (MenuSounds.instance)
                {
                    MenuSounds.instance.ButtonDown.Play();
                }
            }
            else
            {
                if (MenuSounds.instance)
                {
                    MenuSounds.instance.ButtonDown.Play();
                }
            }
        }

        // Runs even while Disabled, so any press shows the scale targets that Awake shrank to
        // zero.
        for (int i = 0; i < MenuButtonScales.Length; i++)
        {
            if (MenuButtonScales[i].target != null)
            {
                MenuButtonScales[i].targetTrans.localScale = MenuButtonScales[i].DefaultScale;

            }
        }
    }
	
		
	/// <summary>
	/// Hover in tweens to Hover; hover out returns to DefaultColor, or to HighlightColor when
	/// highlighted. Hover is ignored during multi-touch, and while Disabled neither colors nor
	/// scales change.
	/// </summary>
	public virtual void OnHover(bool isOver)
    {
        if (DisableAll)
        {
            return;
        }

        if (Input.touchCount > 1)
        {
            return;
        }

        if (!Disabled)
        {
            {
                for (int i = 0; i < MenuButtonColors.Length; i++)
                {
                    if (MenuButtonColors[i].target != null)
                    {
                        if (MenuButtonColors[i].dontAutoHighlight == false)
                        {

                            if (!Hightlighted)
                            {
                                TweenColor.Begin(MenuButtonColors[i].target, MenuButtonColors[i].Duration, isOver ? MenuButtonColors[i].Hover : MenuButtonColors[i].DefaultColor);
                            }
                            else
                            {
                                TweenColor.Begin(MenuButtonColors[i].target, MenuButtonColors[i].Duration, isOver ? MenuButtonColors[i].Hover : MenuButtonColors[i].HighlightColor);
                            }
                        }
                    }
                }
            }

            for (int i = 0; i < MenuButtonScales.Length; i++)
            {
                if (MenuButtonScales[i].target != null)
                {
    MenuButtonScales[i].targetTrans.localScale = MenuButtonScales[i].DefaultScale;

                }
            }
        }
    }
}
