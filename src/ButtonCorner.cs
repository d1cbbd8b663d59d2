/*
 * Forwards press and drag events, tagged with this object's corner, to the ResizableButton found
 * among its parents, but only while this component is enabled.
 */
using UnityEngine;

public class ButtonCorner : MonoBehaviour
{
	private void Start()
	{
		this._button = NGUITools.FindInParents<ResizableButton>(base.gameObject);
	}

	private void OnPress(bool pressed)
	{
		if (base.enabled)
		{
			this._button.OnCornerPressed(pressed, this.corner);
		}
	}

	private void OnDrag(Vector2 delta)
	{
		if (base.enabled)
		{
			this._button.OnCornerDrag(delta, this.corner);
		}
	}

	public ButtonCorner.Corner corner;

	private ResizableButton _button;

	public enum Corner
	{
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		None
	}
}
