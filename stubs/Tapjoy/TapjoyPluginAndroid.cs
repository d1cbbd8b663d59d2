// Stand-in for the Tapjoy offer-wall plugin: there is never an offer to show.
public static class TapjoyPluginAndroid {
	public static void ShowOffers() {
	}
}
