/*
 * Keeps a group table: for each team of the parent Tournament it totals points, goals scored,
 * goals against and goal difference from the TournamentMatch objects under its own transform.
 * Awake sizes the array and Start fills it, so UpdateStoreage must run after Start, because the
 * entries are null before then.
 */
using UnityEngine;

[System.Serializable]
public class TournamentGroupStoreTeam {
    public TournamentTeams Team;
    public string name;
    public int GoalsScored;
    public int GoalsAgainst;
    public int GoalDif;
    public int Points;
}

public class TournamentGroupStore : MonoBehaviour {
    
    public Tournament _Tournament;

    public TournamentGroupStoreTeam[] teams;
    

    private void Awake() {
        _Tournament = transform.parent.GetComponent<Tournament>();
        teams = new TournamentGroupStoreTeam[_Tournament._TournamentTeams.Length];
    }

    private void Start() {
        // Entry i is built from the tournament's team i, so the table order follows
        // _TournamentTeams.
        for (int i = 0; i < teams.Length; i++) {
            teams[i] = new TournamentGroupStoreTeam();
            teams[i].Team = _Tournament._TournamentTeams[i];
            teams[i].name = _Tournament._TournamentTeams[i].name_long;
        }
    }

    /// <summary>
    /// Every child transform must have a TournamentMatch, or bb is null and the call throws.
    /// Matches that are not yet played are skipped. The totals are counted again from zero, so a
    /// team may play more than one match here and a repeated call counts nothing twice.
    /// </summary>
    public void UpdateStoreage() {
        print("UpdateStoreage " + gameObject.name);
        foreach (TournamentGroupStoreTeam ta in teams) {
            ta.Points = ta.GoalsScored = ta.GoalsAgainst = ta.GoalDif = 0;
        }
        foreach (Transform tm in transform) {
            TournamentMatch bb = tm.GetComponent<TournamentMatch>();
            if (bb.played) {
                TournamentGroupStoreTeam t1 = null;
                TournamentGroupStoreTeam t2 = null;

                // Teams are matched with ==; if either side is missing from the table, the match
                // counts for nobody and its object name is logged.
                for (int i = 0; i < teams.Length; i++) {
                    TournamentGroupStoreTeam ta = teams[i];
                    if (bb.Team1 == ta.Team) {
                        t1 = ta;
                    }
                    if (bb.Team2 == ta.Team) {
                        t2 = ta;
                    }
                }
                if (t1 != null && t2 != null) {
                    // A win gives 3 points and a draw 1 each; for example, 2–1 adds 3 to Team1,
                    // and 1–1 adds 1 to both.
                    if (bb.team1Goals > bb.team2Goals) {
                        t1.Points += 3;
                    }

                    if (bb.team2Goals > bb.team1Goals) {
                        t2.Points += 3;
                    }

                    if (bb.team2Goals == bb.team1Goals) {
                        t1.Points += 1;
                        t2.Points += 1;
                    }

                    // Score
                    t1.GoalsScored += bb.team1Goals;
                    t2.GoalsScored += bb.team2Goals;

                    // Against
                    t2.GoalsAgainst += bb.team1Goals;
                    t1.GoalsAgainst += bb.team2Goals;

                    // Dif
                    t1.GoalDif = t1.GoalsScored - t1.GoalsAgainst;
                    t2.GoalDif = t2.GoalsScored - t2.GoalsAgainst;
                } else {
                    DDebugger.LogError(bb.gameObject.name);
                }
            }
        }

    }

    public void RESET() {
        // After this, every played match logs an error in UpdateStoreage, because no team can be
        // found.
        teams = new TournamentGroupStoreTeam[0];
    }
}
