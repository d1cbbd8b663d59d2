/// <summary>
/// The game's Kiip moments: each saves its moment, for which Kiip may offer a reward.
/// </summary>
public static class KiipMgr {
	
	public static void Moment_Gold_Medal(){
		Kiip.saveMoment("Gold_Medal");
	}
	
	public static void Moment_Match_Win(){
		Kiip.saveMoment("Match_Win");
	}
}
