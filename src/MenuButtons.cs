/*
 * Serializable grouping of MenuButton references, one per menu screen or car action, so they can
 * be assigned in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class MenuButtons
{
    public MenuButton CarMenu;
    public MenuButton StatsMenu;
    public MenuButton ChallengesMenu;
    public MenuButton TournamentsMenu;
    public MenuButton OnlineMenu;
    public MenuButton MyCars;
    public MenuButton CarDealer;
    public MenuButton UpgradeCar;
    public MenuButton PaintMenu;
}
