/// <summary>
/// Serializable holder for two prefab references, one per match and one per divider.
/// </summary>
[System.Serializable]
public class TournamentOverViewCardSetup
{
    public UnityEngine.GameObject MatchPrefab;
    public UnityEngine.GameObject DividerPrefab;
}
