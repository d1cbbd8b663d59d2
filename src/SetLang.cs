/*
 * Chooses the UI language in Awake. If DData returns 1 for "LANG_SET", it uses the code saved in
 * PlayerPrefs under "LANG" through SetIOS. Otherwise it maps the name of
 * Application.systemLanguage. Both paths set the public static NeedDynamic to true for the
 * languages listed with it, and ShouldShrink for Russian. An unknown or empty value selects
 * English.
 */
using UnityEngine;

public class SetLang : MonoBehaviour
{

    public string editorOverride;
	public static bool NeedDynamic = false; 

    /// <summary>
    /// This class only ever sets it to true, for Russian, and never clears it.
    /// </summary>
    public static bool ShouldShrink;

    void Awake()
    {
        DDebugger.LogError("Application.systemLanguage.ToString(); " + Application.systemLanguage.ToString());
        DDebugger.LogError("PlayerPrefs.GetString(“language”) " + PlayerPrefs.GetString("language"));
        // Read before the branch, but only the saved-setting path uses it; the other path
        // overwrites it.
        string lang = PlayerPrefs.GetString("LANG");

        if (DData.GetInt("LANG_SET") == 1)
        {
            SetIOS(lang);
        }
        else
        {
                lang = Application.systemLanguage.ToString();
                // Cleared first, so only the cases below that set it leave it true on this path.
                NeedDynamic = false;
                if (lang != string.Empty)
                {
                    // Only the names listed here are matched; any other system language, such as
                    // Japanese, falls to the default and gets English.
                    switch (lang)
                    {
                        //English
                        case "English":
                            DDebugger.Log("Set " + lang);
                            Language.SwitchLanguage(LanguageCode.EN);
                            break;

                        //German
                        case "German":
                            DDebugger.Log("Set " + lang);
                            Language.SwitchLanguage(LanguageCode.DE);
                            break;
                        //French
                        case "French":
                            DDebugger.Log("Set " + lang);
                            Language.SwitchLanguage(LanguageCode.FR);
                            break;

                        //Spanish
                        case "Spanish":
                            DDebugger.Log("Set " + lang);
                            Language.SwitchLanguage(LanguageCode.ES);
                            break;

                        //Italian
                        case "Italian":
                            DDebugger.Log("Set " + lang);
                            Language.SwitchLanguage(LanguageCode.IT);
                            break;
                        //Russian
                        case "Russian":
                            DDebugger.Log("Set " + lang);
                            Language.SwitchLanguage(LanguageCode.RU);
							NeedDynamic = true;
                            ShouldShrink = true;
                            break;
                        //Chinese
                        case "Chinese":
                             DDebugger.Log("Set " + lang);
                             Language.SwitchLanguage(LanguageCode.ZH_Hans);
							NeedDynamic = true;
                            break;
                        case "ChineseTraditional":
                            DDebugger.Log("Set " + lang);
                            Language.SwitchLanguage(LanguageCode.ZH_Hant);
							NeedDynamic = true;
                            break;
                        default:
                            DDebugger.Log("Set " + lang);
                            Language.SwitchLanguage(LanguageCode.EN);
                            NeedDynamic = false;
                            break;

                    }
                }
                else
                {
                    Language.SwitchLanguage(LanguageCode.EN);
                    NeedDynamic = false;
                }
        }
    }

    /// <summary>
    /// Maps short saved codes such as "en" or "zh-Hans", and also covers Korean and Japanese. It
    /// does not clear NeedDynamic first, so a matched case like "de" keeps the earlier value; only
    /// the default and empty branches set it to false.
    /// </summary>
    private void SetIOS(string lang)
    {
        if (lang != string.Empty)
        {
            // The match is case-sensitive, so "EN" goes to the default and gets English.
            switch (lang)
            {
                //English
                case "en":
                    DDebugger.Log("Set " + lang);
                    Language.SwitchLanguage(LanguageCode.EN);
                    break;

                //German
                case "de":
                    DDebugger.Log("Set " + lang);
                    Language.SwitchLanguage(LanguageCode.DE);
                    break;
                //French
                case "fr":
                    DDebugger.Log("Set " + lang);
                    Language.SwitchLanguage(LanguageCode.FR);
                    break;

                //Spanish
                case "es":
                    DDebugger.Log("Set " + lang);
                    Language.SwitchLanguage(LanguageCode.ES);
                    break;

                //Italian
                case "it":
                    DDebugger.Log("Set " + lang);
                    Language.SwitchLanguage(LanguageCode.IT);
                    break;
                //Russian
                case "ru":
                    DDebugger.Log("Set " + lang);
                    Language.SwitchLanguage(LanguageCode.RU);
					NeedDynamic = true;
                    ShouldShrink = true;
                    break;

                //Korean
                case "ko":
                    DDebugger.Log("Set " + lang);
                    Language.SwitchLanguage(LanguageCode.KO);
					NeedDynamic = true;
                    break;
                //Japanese
                case "ja":
                    DDebugger.Log("Set " + lang);
                    Language.SwitchLanguage(LanguageCode.JA);
					NeedDynamic = true;
                    break;
                //Chinese
                case "zh-Hans":
                    DDebugger.Log("Set " + lang);
                    Language.SwitchLanguage(LanguageCode.ZH_Hans);
					NeedDynamic = true;
                    break;
                case "zh-Hant":
                    DDebugger.Log("Set " + lang);
                    Language.SwitchLanguage(LanguageCode.ZH_Hant);
					NeedDynamic = true;
                    break;
                default:
                    DDebugger.Log("Set " + lang);
                    Language.SwitchLanguage(LanguageCode.EN);
                    NeedDynamic = false;
                    break;

            }
        }
        else
        {
            Language.SwitchLanguage(LanguageCode.EN);
            NeedDynamic = false;
        }
    }
}
