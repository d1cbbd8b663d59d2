using UnityEngine;
using Xunit;

// The game's classes that rest on the outside packages' stand-ins. The wallet and the purchase gate (CashMgr and
// the classes that check Unibiller.GetPurchaseCount) are tested in StoreTests.
public class PackagesTests : GameTest {
	static void Boot() {
		SetLang.NeedDynamic = false;
		GameObject go = Inactive("SetLang");
		go.AddComponent<SetLang>();
		go.SetActive(true);
	}

	// Boot: the system language picks the text unless a language was chosen and saved.
	[Fact]
	public void BootLanguageSavedChoiceBeatsSystemLanguage() {
		Application.systemLanguage = SystemLanguage.Russian;
		Boot();
		Assert.True(SetLang.NeedDynamic);

		PlayerPrefs.SetInt("LANG_SET", 1);
		PlayerPrefs.SetString("language", "en");
		Boot();
		Assert.False(SetLang.NeedDynamic);
		Assert.Equal("LOADING", Language.Get("LOADING", "LOADING_SCREEN"));
	}

	// Store and share results pop an alert through the Android plugin, on Android only.
	[Fact]
	public void AlertReachesTheAndroidPluginOnAndroidOnly() {
		string shown = null;
		Debug.Listener = (type, line) => { if (line.StartsWith("Alert")) shown = line; };
		Alert.PopAlertBox("STORE", "done");
		Assert.Null(shown);
		Application.platform = RuntimePlatform.Android;
		Alert.PopAlertBox("STORE", "done");
		Assert.Equal("Alert: STORE: done", shown);
	}
}
