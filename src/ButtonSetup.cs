/*
 * Spawns editable buttons from a prefab as children of this object, using either the last saved
 * layout or a built-in default layout. It also reads their corners, icon and position back into an
 * in-memory array. Done saves and then clears the buttons, Cancel only clears them, Reset clears
 * them and spawns the defaults, and FakeLoad clears them and respawns the saved layout. The saved
 * layout exists only in the savedButtons field, so it lasts only as long as this component.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class ButtonSetup : MonoBehaviour
{
    [SerializeField]
    private GameObject buttonPrefab;

    /// <summary>
    /// Null until SaveButtons first runs; LoadButtons treats null as the signal to fall back to the
    /// defaults.
    /// </summary>
    private SavedButton[] savedButtons;
    private List<ResizableButton> buttons = new List<ResizableButton>();

    //hardcoded default settings
    private SavedButton[] defaultButtons = new SavedButton[]
    {
        new SavedButton()
        {
            // Corner points are local to each button. For example, topLeft (-90,100) and
            // bottomRight (40,-90) give a 130 by 190 box centred at (-25,5) from buttonPosition.
            iconName = "a",
            buttonPosition = new Vector2(-40,-50),
            topLeft = new Vector2(-90,100),
            bottomRight = new Vector2(40, -90)
        },
        new SavedButton()
        {
            iconName = "b",
            buttonPosition = new Vector2(100,75),
            topLeft = new Vector2(-70, 70),
            bottomRight = new Vector2(90, -50)
        },
        new SavedButton()
        {
            iconName = "c",
            buttonPosition = new Vector2(109,-166),
            topLeft = new Vector2(-40, 42),
            bottomRight = new Vector2(90, -60)
        }
    };

    public void LoadButtons()
    {
        if(savedButtons != null)
        {
            for(int i = 0; i < savedButtons.Length; i++)
            {
                // InitButton runs straight after AddChild, before Unity calls Start on the new
                // button, which is why ResizableButton initializes itself on demand.
                GameObject button = NGUITools.AddChild(this.gameObject, buttonPrefab);
                ResizableButton buttonLogic = button.GetComponent<ResizableButton>();

                button.transform.localPosition = savedButtons[i].buttonPosition;
                buttonLogic.InitButton(savedButtons[i].topLeft, savedButtons[i].bottomRight, savedButtons[i].iconName);
                button.name = "Button " + savedButtons[i].iconName;

                buttons.Add(buttonLogic);
            }
        }
        else
            LoadDefaultButtons();
    }

    private void LoadDefaultButtons()
    {
        for (int i = 0; i < defaultButtons.Length; i++)
        {
            GameObject button = NGUITools.AddChild(this.gameObject, buttonPrefab);
            ResizableButton buttonLogic = button.GetComponent<ResizableButton>();

            button.transform.localPosition = defaultButtons[i].buttonPosition;
            buttonLogic.InitButton(defaultButtons[i].topLeft, defaultButtons[i].bottomRight, defaultButtons[i].iconName);
            button.name = "Button " + defaultButtons[i].iconName;

            buttons.Add(buttonLogic);
        }
    }

    public void Cancel()
    {
        RemoveShownButtons();
    }

    public void Done()
    {
        // SaveButtons reads the shown children, so it has to run before they are removed.
        SaveButtons();
        RemoveShownButtons();
    }

    private void SaveButtons()
    {
        // Every child is read as a button, so the array size equals childCount. A child without
        // ResizableButton gives a null component here.
        savedButtons = new SavedButton[this.transform.childCount];
        for (int i = 0; i < this.transform.childCount; i++)
        {
            ResizableButton button = transform.GetChild(i).GetComponent<ResizableButton>();
            SavedButton sButton = new SavedButton();
            // SavedButton is a struct, so its fields are filled in place through out and then
            // copied into the array slot.
            button.RetrieveButtonState(out sButton.topLeft, out sButton.bottomRight, out sButton.iconName, out sButton.buttonPosition);
            savedButtons[i] = sButton;
        }
    }

    public void Reset()
    {
        RemoveShownButtons();
        LoadDefaultButtons();
    }

    public void FakeLoad()
    {
        RemoveShownButtons();
        LoadButtons();
    }

    private void RemoveShownButtons()
    {
        // Unity's Destroy takes effect at the end of the frame, so destroyed children still count
        // under this transform until then.
        foreach(Transform trans in this.transform)
        {
            Destroy(trans.gameObject);
        }
    }

    //Helping struct
    private struct SavedButton
    {
        public string iconName;
        public Vector2 buttonPosition;
        public Vector2 topLeft;
        public Vector2 bottomRight;
    }
}
