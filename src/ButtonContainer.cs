/*
 * Forwards press and drag events to the ResizableButton that NGUITools.FindInParents finds when
 * Start runs.
 */
using UnityEngine;

public class ButtonContainer : MonoBehaviour
{
	private void Start()
	{
		this._button = NGUITools.FindInParents<ResizableButton>(base.gameObject);
	}

	private void OnPress(bool pressed)
	{
		this._button.OnContainerPressed(pressed);
	}

	private void OnDrag(Vector2 delta)
	{
		this._button.OnContainerDrag(delta);
	}

	private ResizableButton _button;
}
