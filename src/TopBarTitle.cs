using UnityEngine;

/// <summary>
/// The title shown in the garage's top bar.
/// </summary>
public class TopBarTitle : MonoBehaviour
{
	public UILabel label;

	public void ChangeTitle(string title)
	{
		label.text = title;
	}
}
