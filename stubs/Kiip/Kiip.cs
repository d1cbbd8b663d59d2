// Stand-in for the Kiip rewards plugin: saving a moment never brings a reward.
public static class Kiip {
	public static void saveMoment(string momentId) {
	}
}
