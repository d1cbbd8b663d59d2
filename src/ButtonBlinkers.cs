/*
 * Groups one Blinkers reference per main menu button so they can be assigned together in the
 * inspector.
 */
using UnityEngine;

[System.Serializable]
public class ButtonBlinkers
{
    public Blinkers  CarMenu;
    public Blinkers  StatsMenu;
    public Blinkers  ChallengesMenu;
    public Blinkers  TournamentsMenu;
    public Blinkers  OnlineMenu;
    public Blinkers  TuneMenu;
}
