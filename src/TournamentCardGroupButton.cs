/*
 * Holds an icon sprite, an integer code and a menu button reference.
 */
using UnityEngine;

public class TournamentCardGroupButton : MonoBehaviour
{
    public UISprite icon;
    public int code;
    public MenuButton menuButton;
}
