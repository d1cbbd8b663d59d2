using UnityEngine;

/// <summary>
/// One stat icon on an upgrade card: the stat's picture and its change as text.
/// </summary>
public class UpgradeCardIcon : MonoBehaviour
{
	public UILabel InfoLabel;
	public UISprite IconSprite;
}
