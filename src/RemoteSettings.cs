/*
 * Holds game tuning values as static fields with built-in defaults. Start replaces each default
 * with a value saved by an earlier run, if one was saved, and then fetches an XML settings file in
 * a coroutine. Entries in that file overwrite the matching statics by title, and every value is
 * then saved for the next launch. The component survives scene loads, so the statics stay filled,
 * and until the download finishes callers see the saved or default values.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using Visiorama;

public class RemoteSettings : MonoBehaviour {
    public static string _url   ;

    public static int   BoostBasePrice  = 5;
    public static float BoostDiscount   = 0.8f;
    public static float CBRefreshTime   = 180;
    public static int   GBGoalMin       = 2;
    public static int   GBGoalMax       = 15;
    public static int   PaintLayerCost  = 1000;
    public static int   RematchCost     = 10;
    public static int   GoldenGoldTime  = 10;

    static Dictionary<string, int> qs;

	// Use this for initialization
	void Start () {
	    DontDestroyOnLoad(gameObject);
        // A random query parameter is appended, so each launch requests a different URL.
        _url = "http://game-settings.example/AppSettings/soccerRally.xml?p=" + TimeToStringLookup.RandomString();

        // Loading happens before the remote request, so a failed download still leaves the values
        // from the last successful one.
        BoostBasePrice  = LoadIntWithFallback("BBP", BoostBasePrice);
        BoostDiscount   = LoadFloatWithFallback("BD", BoostDiscount);
        CBRefreshTime   = LoadFloatWithFallback("CBRT", CBRefreshTime);
        GBGoalMin       = LoadIntWithFallback("GBGMIN", GBGoalMin);
        GBGoalMax       = LoadIntWithFallback("GBGMAX", GBGoalMax);
        PaintLayerCost  = LoadIntWithFallback("PLC", PaintLayerCost);
        RematchCost     = LoadIntWithFallback("RMC", RematchCost);
        GoldenGoldTime  = LoadIntWithFallback("GGT", GoldenGoldTime);

	    StartCoroutine(LoadRemote());
	}
	
    IEnumerator LoadRemote()
    {

        WWW www = new WWW(_url);

        yield return www;
        // A null or empty error means the download succeeded; on failure the coroutine waits 5 s,
        // logs the error and makes no retry.
        if (www.error == String.Empty || www.error == null)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, the document's external references are not fetched while it is
            // parsed.
            xmlDoc.XmlResolver = null;
		    xmlDoc.LoadXml (www.text);
            www.Dispose();

            // Expects a RemoteSettings root whose RemoteSettings children each have a title and a
            // value child.
            ProcessSettings(xmlDoc.SelectNodes("RemoteSettings/RemoteSettings"));

        }
        else
        {
            yield return new WaitForSeconds(5);
            DDebugger.Log("ERROR REMOTE SETTINGS: " + www.error);
        }

    }

    void ProcessSettings (XmlNodeList nodes)
    {

        foreach (XmlNode xmlNode in nodes)
        {
            string value = xmlNode.SelectSingleNode("title").InnerText;
            // Unknown titles are skipped. A missing value node or non-integer text throws, which
            // stops this method before the save step.
            switch (value)
            {
                case "BBP":
                    BoostBasePrice = int.Parse(xmlNode.SelectSingleNode("value").InnerText);
                    break;
                case "BD":
                    // The discount arrives as a whole percentage and is divided into a fraction,
                    // for example 80 becomes 0.8.
                    BoostDiscount = int.Parse(xmlNode.SelectSingleNode("value").InnerText);
                    BoostDiscount /= 100;
                    break;
                case "CBRT":
                    CBRefreshTime = int.Parse(xmlNode.SelectSingleNode("value").InnerText);
                    break;
                case "GBGMIN":
                    GBGoalMin = int.Parse(xmlNode.SelectSingleNode("value").InnerText);
                    break;
                case "GBGMAX":
                    GBGoalMax = int.Parse(xmlNode.SelectSingleNode("value").InnerText);
                    break;
                case "PLC":
                    PaintLayerCost = int.Parse(xmlNode.SelectSingleNode("value").InnerText);
                    break;
                case "RMC":
                    RematchCost = int.Parse(xmlNode.SelectSingleNode("value").InnerText);
                    break;
                case "GGT":
                    GoldenGoldTime = int.Parse(xmlNode.SelectSingleNode("value").InnerText);
                    break;
            }
        }

        DDebugger.Log("BoostBasePrice " + BoostBasePrice);
        DDebugger.Log("BoostDiscount " + BoostDiscount);
        DDebugger.Log("CBRefreshTime " + CBRefreshTime);
        DDebugger.Log("GBGoalMin " + GBGoalMin);
        DDebugger.Log("GBGoalMax " + GBGoalMax);
        DDebugger.Log("PaintLayerCost " + PaintLayerCost);
        
        // Every setting is written, including the ones the file did not mention, so the current
        // values all become the saved values.
        SaveIntWithChecker("BBP", BoostBasePrice);
        SaveFloatWithChecker("BD", BoostDiscount);
        SaveFloatWithChecker("CBRT", CBRefreshTime);
        SaveIntWithChecker("GBGMIN", GBGoalMin);
        SaveIntWithChecker("GBGMAX", GBGoalMax);
        SaveIntWithChecker("PLC", PaintLayerCost);
        SaveIntWithChecker("RMC", RematchCost);
        SaveIntWithChecker("GGT", GoldenGoldTime);
    }

    int LoadIntWithFallback(string key, int fallback)
    {
        // A companion key with an "S" suffix marks a value as saved. For example, "RMC" is read
        // only when "RMCS" equals 1, so an unset key falls back even if its stored number is 0.
        int isSet = DData.GetInt(key + "S");
        if (isSet == 1)
            return DData.GetInt(key);

        return fallback;
    }

    void SaveIntWithChecker(string key, int value)
    {
        // The flag and the value are written together, so the next LoadIntWithFallback call for
        // this key returns the value.
        DData.SetInt(key + "S", 1);
        DData.SetInt(key, value);
    }

    float LoadFloatWithFallback(string key, float fallback)
    {
        int isSet = DData.GetInt(key + "S");
        if(isSet == 1)
            return DData.GetFloat(key);

        return fallback;
    }

    void SaveFloatWithChecker(string key, float value)
    {
        DData.SetInt(key + "S", 1);
        DData.SetFloat(key, value);
    }

}
