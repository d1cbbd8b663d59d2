/*
 * Shows a confirmation box with two buttons or one, optionally with an image from Resources. It
 * plays one reusable HOTween sequence forward to slide the box in and backward to slide it out.
 * Marker tweens at each end of the sequence call setOpen on completion and setClosed on rewind, so
 * the state reaches Open only after the whole slide, and the buttons stay disabled until then. Yes
 * and No act only while Open: they hide the box and send a configured method name to a target
 * object. Showing while Open hides first and re-shows once the box is Closed.
 */
using UnityEngine;
using System.Collections;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class GarageMessageBox : MonoBehaviour
{
    public float tempEnd;
    private Sequence sequence;
    public UILabel MessageText;
    public string Message;
    public UILabel NoButton;
    public UILabel YesButton;
    public UILabel NoButton2;
    public UILabel YesButton2;
    public UILabel YesButton2_1;
    public UILabel YesButton2_2;
    public string NoButtonText;
    public string YesButtonText;
    private GameObject NoTarget;
    /// <summary>
    /// SendMessage targets. A null target falls back to this box's own GameObject when a button is
    /// pressed.
    /// </summary>
    private GameObject YesTarget;
    /// <summary>
    /// Method names sent on No and Yes. An empty name means the press only closes the box.
    /// </summary>
    public string NoFunction;
    public string YesFunction;
    public MenuButton Menu_YesButton;
    public MenuButton Menu_NoButton;
    public MenuButton Menu_YesButtonSingle;
    public UISprite Cover;
    public GarageMessageBox.state _state = state.Closed;
    public UIPanel[] panels;
    public GameObject textureGameObject;
    public UITexture texture;
    public GameObject bothButtons;
    public GameObject singleButton;
    public UITable table;
    public bool oneOptions;

    public enum state
    {
        Closed,
        Moving,
        Open
    }

    private void Start()
    {
        this.Menu_YesButton.Disable();
        this.Menu_NoButton.Disable();
        this.Menu_YesButtonSingle.Disable();
        foreach (UIPanel panel in this.panels)
            panel.enabled = false;
        // AutoKill false keeps this single sequence alive for every later PlayForward and
        // PlayBackwards.
        this.sequence = new Sequence(new SequenceParms().AutoKill(false));
        this.transform.localPosition = Vector3.up * 1380f;
        // Marker tween on tempEnd. Its start refreshes the labels, and reaching it again while
        // playing backwards calls setClosed.
        this.sequence.Insert(0.0f, HOTween.To(this, 0.01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo).OnStart(new TweenDelegate.TweenCallback(this.updateInfo)).OnRewinded(new TweenDelegate.TweenCallback(this.setClosed))));
        // Slides the box from 1380 units up to rest over 0.85 s, running from 0.005 s to 0.855 s.
        this.sequence.Insert(0.005f, HOTween.To(this.transform, 0.85f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutExpo)));
        this.sequence.Insert(0.0f, HOTween.To(this.Cover, 0.5f, new TweenParms().Prop("color", new Color(0.0f, 0.0f, 0.0f, 0.8f)).Ease(EaseType.EaseInOutExpo)));
        // Inserted at the current duration of 0.855 s, so setOpen fires at about 0.865 s, after
        // both the slide and the 0.5 s cover fade are done.
        this.sequence.Insert(this.sequence.duration, HOTween.To(this, 0.01f, new TweenParms().Prop("tempEnd", 1).Ease(EaseType.EaseInOutExpo).OnComplete(new TweenDelegate.TweenCallback(this.setOpen))));
    }

    private void setOpen()
    {
        this.Menu_YesButton.ReEnable();
        this.Menu_NoButton.ReEnable();
        this.Menu_YesButtonSingle.ReEnable();
        this._state = GarageMessageBox.state.Open;
    }

    private void setClosed()
    {
        this._state = GarageMessageBox.state.Closed;
        TournamentGarageMgr.instance.EnableTouch();
        // Releases the image by destroying its material, clearing both references and unloading
        // the texture asset. This happens on every close, whether or not the show used an image.
        UnityEngine.Object.Destroy(this.texture.material);
        Texture oldTexture = this.texture.mainTexture;
        this.texture.mainTexture = null;
        this.texture.material = null;
        Resources.UnloadAsset(oldTexture);
        foreach (UIPanel panel in this.panels)
            panel.enabled = false;
    }

    public void Show(GameObject yesTarget, GameObject noTarget)
    {
        foreach (UIPanel panel in this.panels)
            panel.enabled = true;
        this.textureGameObject.SetActive(false);
        this.bothButtons.SetActive(true);
        this.singleButton.SetActive(false);
        this.YesTarget = yesTarget;
        this.NoTarget = noTarget;
        this.updateInfo();
        // Only a Closed box starts playing. The state then becomes Moving, so the Open check below
        // does not fire on this path.
        if (this._state == GarageMessageBox.state.Closed)
        {
            TournamentGarageMgr.instance.DisableTouch();
            this._state = GarageMessageBox.state.Moving;
            this.sequence.PlayForward();
        }
        if (this._state != GarageMessageBox.state.Open)
            return;
        this._state = GarageMessageBox.state.Moving;
        this.Hide();
        // ReShow re-shows through this overload with the stored targets.
        this.StartCoroutine(this.ReShow());
    }

    public void Show(GameObject yesTarget, GameObject noTarget, string textureLocation, Vector3 textureSize)
    {
        foreach (UIPanel panel in this.panels)
            panel.enabled = true;
        // Loads the image from Resources under GUIExtras, so "Cup" loads "GUIExtras/Cup". A
        // missing asset, or one that is not a Texture2D, leaves mainTexture null.
        string path = "GUIExtras/" + textureLocation;
        this.texture.mainTexture = Resources.Load(path) as Texture2D;
        this.textureGameObject.transform.localScale = textureSize;
        this.bothButtons.SetActive(true);
        this.singleButton.SetActive(false);
        this.textureGameObject.SetActive(true);
        this.YesTarget = yesTarget;
        this.NoTarget = noTarget;
        this.updateInfo();
        if (this._state == GarageMessageBox.state.Closed)
        {
            TournamentGarageMgr.instance.DisableTouch();
            this._state = GarageMessageBox.state.Moving;
            this.sequence.PlayForward();
        }
        if (this._state != GarageMessageBox.state.Open)
            return;
        this._state = GarageMessageBox.state.Moving;
        this.Hide();
        // ReShow comes back through the plain two-button overload, so the re-shown box has no
        // image.
        this.StartCoroutine(this.ReShow());
    }

    public void ShowOneOption(GameObject yesTarget, GameObject noTarget)
    {
        foreach (UIPanel panel in this.panels)
            panel.enabled = true;
        this.textureGameObject.SetActive(false);
        this.bothButtons.SetActive(false);
        this.singleButton.SetActive(true);
        this.YesTarget = yesTarget;
        this.NoTarget = noTarget;
        this.updateInfo();
        if (this._state == GarageMessageBox.state.Closed)
        {
            TournamentGarageMgr.instance.DisableTouch();
            this._state = GarageMessageBox.state.Moving;
            this.sequence.PlayForward();
        }
        if (this._state != GarageMessageBox.state.Open)
            return;
        this._state = GarageMessageBox.state.Moving;
        this.Hide();
        // The re-shown box uses the two-button layout, because ReShow calls the two-button
        // overload.
        this.StartCoroutine(this.ReShow());
    }

    public void Hide()
    {
        // The buttons are disabled before the sequence reverses, so presses during the slide are
        // ignored until setOpen re-enables them.
        this.Menu_YesButton.Disable();
        this.Menu_NoButton.Disable();
        this.Menu_YesButtonSingle.Disable();
        if (this.sequence == null)
            return;
        this.sequence.PlayBackwards();
    }

    private IEnumerator ReShow()
    {
        while (this._state != GarageMessageBox.state.Closed)
            yield return null;
        this.Show(this.YesTarget, this.NoTarget);
    }

    public void updateInfo()
    {
        this.MessageText.text = this.Message;
        this.NoButton.text = this.NoButtonText;
        this.YesButton.text = this.YesButtonText;
        this.NoButton2.text = this.NoButtonText;
        this.YesButton2.text = this.YesButtonText;
        this.YesButton2_1.text = this.YesButtonText;
        this.YesButton2_2.text = this.YesButtonText;
        // Flags the NGUI table to lay its children out again after the label text changes.
        this.table.repositionNow = true;
    }

    public void Yes()
    {
        // Presses before setOpen, or during a hide, are ignored.
        if (this._state != GarageMessageBox.state.Open)
            return;
        print("Yes");
        this.Hide();
        if (string.IsNullOrEmpty(this.YesFunction))
            return;
        if (this.YesTarget == null)
            this.YesTarget = this.gameObject;
        // DontRequireReceiver means a target without the named method raises no error. The box's
        // GameObject is passed as the argument.
        this.YesTarget.SendMessage(this.YesFunction, this.gameObject, SendMessageOptions.DontRequireReceiver);
    }

    public void No()
    {
        if (this._state != GarageMessageBox.state.Open)
            return;
        print("No");
        this.Hide();
        if (string.IsNullOrEmpty(this.NoFunction))
            return;
        if (this.NoTarget == null)
            this.NoTarget = this.gameObject;
        this.NoTarget.SendMessage(this.NoFunction, this.gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
