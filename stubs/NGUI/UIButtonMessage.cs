// Stands in for NGUI 2.x's UIButtonMessage (Send public, as in this game's copy): on its trigger it sends
// functionName, with itself as the argument, to its target or, with no target, to its own object.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour {
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	void OnHover(bool isOver) {
		if (enabled && trigger == (isOver ? Trigger.OnMouseOver : Trigger.OnMouseOut)) {
			Send();
		}
	}

	void OnPress(bool isPressed) {
		if (enabled && trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) {
			Send();
		}
	}

	void OnClick() {
		if (enabled && trigger == Trigger.OnClick) {
			Send();
		}
	}

	void OnDoubleClick() {
		if (enabled && trigger == Trigger.OnDoubleClick) {
			Send();
		}
	}

	public void Send() {
		if (string.IsNullOrEmpty(functionName)) {
			return;
		}
		GameObject receiver = target != null ? target : gameObject;
		if (!includeChildren) {
			receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			return;
		}
		foreach (Transform t in receiver.GetComponentsInChildren<Transform>()) {
			t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
