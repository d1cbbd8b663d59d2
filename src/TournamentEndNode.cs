/*
 * Holds two public TournamentTeams references: Winner and RunnerUp.
 */
using UnityEngine;

public class TournamentEndNode : MonoBehaviour
{
    public TournamentTeams Winner;
    public TournamentTeams RunnerUp;
}
