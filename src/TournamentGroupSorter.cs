/*
 * Holds a single team reference and defines no behaviour of its own.
 */
using UnityEngine;

public class TournamentGroupSorter : MonoBehaviour {


    public TournamentTeams team;

    
}
