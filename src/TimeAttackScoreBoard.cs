/// <summary>
/// The time-attack (waypoint) board: the multi-ball board's time rings, medals, waypoint-hit and
/// error effects, without ball tabs.
/// </summary>
public class TimeAttackScoreBoard : MultiballScoreBoard {
}
