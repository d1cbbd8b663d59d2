/*
 * Holds one card challenge entry's icon, medal sprite, code and button.
 */
using Holoville.HOTween;
using UnityEngine;

public class ChallengeCardChallengeButton : MonoBehaviour
{
    public UISprite icon;
    public UISprite medalSprite;

    public int code;

    public MenuButton menuButton;
}
