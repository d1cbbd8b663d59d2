/*
 * Runs the language menu. On start it highlights the button matching the device language. When a
 * button is chosen, SelectLang switches the language by the button's GameObject name, highlights
 * that button and unhighlights the rest. It also sets SetLang.NeedDynamic, saves the choice with
 * DData, and refreshes every FontLoader and LocalizedLabel found in the scene. The language switch
 * and NeedDynamic are set before those refresh loops run, so the refreshed fonts and labels see
 * the new state.
 */
using UnityEngine;
using System.Collections.Generic;

public class LangSelector : MonoBehaviour
{
	public MenuButton English;
	public MenuButton French;
	public MenuButton German;
	public MenuButton Italian;
	public MenuButton Japanese;
	public MenuButton Korean;
	public MenuButton Russian;
	public MenuButton Spanish;
	public MenuButton Chinese_SC;
	public MenuButton Chinese_TC;
    private static Dictionary<string, int> langIndex;
    private static Dictionary<string, int> langdic;

    private void Start()
	{
        // The SystemLanguage enum name, such as "English" or "German", is matched against the
        // cases below.
        string lang = Application.systemLanguage.ToString ();
		if (lang != string.Empty)
        {
			// Start only highlights a button and does not call SwitchLanguage, except when the
			// name is empty. System languages without a case, such as Japanese or Korean, fall to
			// default and highlight English.
			switch(lang)
			{
            case "English": 
                    {
                        English.HighLight();
                        break;
                    }
                case "German":
                    {
                        German.HighLight();
                        break;
                    }
                case "French":
                    {
                        French.HighLight();
                        break;
                    }
                case "Spanish":
                    {
                        Spanish.HighLight();
                        break;
                    }
                case "Italian":
                    {
                        Italian.HighLight();
                        break;
                    }
                case "Russian":
                    {
                        Russian.HighLight();
                        break;
                    }
                case "Chinese":
                    {
                        Chinese_SC.HighLight();
                        break;
                    }
                case "zh-Hant":
                    {
                        Chinese_TC.HighLight();
                        break;
                    }
                default:
                    {
                        English.HighLight();
                        break;
                    }
            }
		}
        else
        {
            Language.SwitchLanguage(LanguageCode.EN);
        }
    }

	/// <summary>
	/// The selecting GameObject's name must equal one of the case labels exactly; the Chinese
	/// buttons are matched as "X_CHINESE - SC" and "X_CHINESE - TC".
	/// </summary>
	private void SelectLang (GameObject go)
    {
        // Reset first, so only the Korean, Japanese, Russian and both Chinese cases leave it true.
        SetLang.NeedDynamic = false;

        string fLang = string.Empty;
		// Each case stores a short code in fLang, highlights its button, switches Language and
		// unhighlights all nine other buttons.
		switch(go.name)
		{
			case "English": 
            {
					fLang = "en";
					English.HighLight();
					DDebugger.Log("Set " + go.name);
				    Language.SwitchLanguage(LanguageCode.EN);
					French.UnHighLight(); 
				    German.UnHighLight(); 
				    Italian.UnHighLight(); 
				    Japanese.UnHighLight();
				    Korean.UnHighLight(); 
				    Russian.UnHighLight(); 
				    Spanish.UnHighLight(); 
				    Chinese_SC.UnHighLight(); 
				    Chinese_TC.UnHighLight();
					break;
			}
			case "German":
			{
					fLang = "de";
					German.HighLight();
					DDebugger.Log("Set " + go.name);
					Language.SwitchLanguage(LanguageCode.DE);
					English.UnHighLight();
					French.UnHighLight();
					Italian.UnHighLight();
					Japanese.UnHighLight();
					Korean.UnHighLight();
					Russian.UnHighLight();
					Spanish.UnHighLight();
					Chinese_SC.UnHighLight();
					Chinese_TC.UnHighLight();
					break;
			}
			case "French":
			{
					fLang = "fr";
					French.HighLight();
					DDebugger.Log("Set " + go.name);
					Language.SwitchLanguage(LanguageCode.FR);
					English.UnHighLight();
					German.UnHighLight();
					Italian.UnHighLight();
					Japanese.UnHighLight();
					Korean.UnHighLight();
					Russian.UnHighLight();
					Spanish.UnHighLight();
					Chinese_SC.UnHighLight();
					Chinese_TC.UnHighLight();
					break;
			}
			case "Spanish":
			{
					fLang = "es";
					Spanish.HighLight();
					DDebugger.Log("Set " + go.name);
					Language.SwitchLanguage(LanguageCode.ES);
					English.UnHighLight();
					French.UnHighLight();
					German.UnHighLight();
					Italian.UnHighLight();
					Japanese.UnHighLight();
					Korean.UnHighLight();
					Russian.UnHighLight();
					Chinese_SC.UnHighLight();
					Chinese_TC.UnHighLight();
					break;
			}
			case "Italian":
			{
					fLang = "it";
					Italian.HighLight();
					DDebugger.Log("Set " + go.name);
					Language.SwitchLanguage(LanguageCode.IT);
					English.UnHighLight();
					French.UnHighLight();
					German.UnHighLight();
					Japanese.UnHighLight();
					Korean.UnHighLight();
					Russian.UnHighLight();
					Spanish.UnHighLight();
					Chinese_SC.UnHighLight();
					Chinese_TC.UnHighLight();
					break;
			}
			case "Korean":
			{
					fLang = "ko";
					DDebugger.Log("Set " + go.name);
					Language.SwitchLanguage(LanguageCode.KO);
					SetLang.NeedDynamic = true;
					English.UnHighLight();
					French.UnHighLight();
					German.UnHighLight();
					Italian.UnHighLight();
					Japanese.UnHighLight();
					// Korean and Japanese highlight after switching instead of before, but the
					// final highlight state is the same.
					Korean.HighLight();
					Russian.UnHighLight();
					Spanish.UnHighLight();
					Chinese_SC.UnHighLight();
					Chinese_TC.UnHighLight();
					break;
			}
			case "Japanese":
			{
					fLang = "ja";
					DDebugger.Log("Set " + go.name);
					Language.SwitchLanguage(LanguageCode.JA);
					SetLang.NeedDynamic = true;
					English.UnHighLight();
					French.UnHighLight();
					German.UnHighLight();
					Italian.UnHighLight();
					Japanese.HighLight();
					Korean.UnHighLight();
					Russian.UnHighLight();
					Spanish.UnHighLight();
					Chinese_SC.UnHighLight();
					Chinese_TC.UnHighLight();
					break;
			}
			case "Russian":
			{
					fLang = "ru";
					Russian.HighLight();
					DDebugger.Log("Set " + go.name);
					Language.SwitchLanguage(LanguageCode.RU);
					SetLang.NeedDynamic = true;
					English.UnHighLight();
					French.UnHighLight();
					German.UnHighLight();
					Italian.UnHighLight();
					Japanese.UnHighLight();
					Korean.UnHighLight();
					Spanish.UnHighLight();
					Chinese_SC.UnHighLight();
					Chinese_TC.UnHighLight();
					break;
			}
			case "X_CHINESE - SC":
			{
					fLang = "zh-Hans";
					Chinese_SC.HighLight();
					DDebugger.Log("Set " + go.name);
					Language.SwitchLanguage(LanguageCode.ZH_Hans);
					SetLang.NeedDynamic = true;
					English.UnHighLight();
					French.UnHighLight();
					German.UnHighLight();
					Italian.UnHighLight();
					Japanese.UnHighLight();
					Korean.UnHighLight();
					Russian.UnHighLight();
					Spanish.UnHighLight();
					Chinese_TC.UnHighLight();
					break;
			}
			case "X_CHINESE - TC":
			{
					fLang = "zh-Hant";
					Chinese_TC.HighLight();
					DDebugger.Log("Set " + go.name);
					Language.SwitchLanguage(LanguageCode.ZH_Hant);
					SetLang.NeedDynamic = true;
					English.UnHighLight();
					French.UnHighLight();
					German.UnHighLight();
					Italian.UnHighLight();
					Japanese.UnHighLight();
					Korean.UnHighLight();
					Russian.UnHighLight();
					Spanish.UnHighLight();
					Chinese_SC.UnHighLight();
					break;
			}
			default:
			{
					// An unknown name switches to English and highlights it, but it leaves the
					// other buttons' highlights unchanged and does not assign fLang.
					Debug.Log("Defalty..");
					English.HighLight();
					DDebugger.Log("Set " + go.name);
					Language.SwitchLanguage(LanguageCode.EN);
					SetLang.NeedDynamic = false;
					break;
			}
		}
		// 目前存档的语言
		DData.SetInt("LANG_SET",1);
		// Writes 1 under LANG_SET together with the chosen code under LANG.
		DData.SetString("LANG", fLang);
        //已加载的字体
        Object[] ofabs = FindObjectsOfType(typeof(FontLoader));
		Debug.LogError ("LocalizedLabel " + ofabs.Length);
		// Every FontLoader is updated before any LocalizedLabel.
		foreach (Object ofab in ofabs) {
			// FindObjectsOfType was given typeof(FontLoader), so each result casts without null.
			FontLoader c = ofab as FontLoader;
			c.UpdateIT();
		}

        // FindObjectsOfType returns only active objects, so inactive labels are not refreshed
        // here.
        Object[] objects = FindObjectsOfType(typeof(LocalizedLabel));
		Debug.LogError ("LocalizedLabel " + objects.Length);
		foreach (Object obj in objects) {
			LocalizedLabel c = obj as LocalizedLabel;
			c.UpdateIt();
		}
    }
}
