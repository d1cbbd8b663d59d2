/*
 * Downloads two XML lists, users and unlock codes, and answers queries against them. Start sets
 * both request URLs and starts one loader coroutine per list. Each loader parses its download and
 * passes the nodes to ProcessSettings or ProcessUnlock, which append to Users and Unlocks.
 * checkUser, checkUserAdmin and checkCode only search those lists, so before the downloads finish
 * they return false or 0. ApplyCode grants a code's rewards and records once-only use through
 * DData, which checkCode reads back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class CodeChecker : MonoBehaviour
{
    public MainMenuMgr _MainMenuMgr;

    public bool loaded = false;

    public static string unlockURL = string.Empty;
    public static string usersURL = string.Empty;

    private int random;

    XmlDocument NewsDoc;

    public List<User> Users = new List<User>();
    
    public List<Unlock> Unlocks = new List<Unlock>();

    /// <summary>
    /// True when any user's email equals userID exactly, case included; the loop scans all entries
    /// without stopping early.
    /// </summary>
    public bool checkUser(string userID)
    {
        bool c = false;



        for (int i = 0; i < Users.Count; i++)
        {
            if (Users[i].email == userID)
            {
                c = true;
            }
        }


        return c;
    }

    /// <summary>
    /// Also requires the admin flag, which ProcessSettings sets only when the admin element parses
    /// to exactly 1.
    /// </summary>
    public bool checkUserAdmin(string userID)
    {
        bool c = false;

        for (int i = 0; i < Users.Count; i++)
        {
            if (Users[i].email == userID && Users[i].admin == true)
            {
                c = true;
            }
        }


        return c;
    }

    /// <summary>
    /// 0 means no unlock has this name, 1 means one exists, and 2 means DData also holds 1 under
    /// that name. For example, a once-only code gives 1 before ApplyCode and 2 after, while a
    /// repeatable code stays at 1 because ApplyCode writes its flag only for once-only codes.
    /// </summary>
    public int checkCode(string codeID, bool admin)
    {
        int c = 0;

        for (int i = 0; i < Unlocks.Count; i++)
        {
            if (Unlocks[i].name == codeID)
            {
                c = 1;
           
                if (DData.GetInt(Unlocks[i].name) == 1)
                {
                    c = 2;
                }
            }
        }


        return c;
    }

    /// <summary>
    /// Applies every unlock whose name matches, each duplicate in list order. It does not read the
    /// once-only flag, so refusing a used code is left to a checkCode call before this one. For
    /// each match it sets the flag, adds positive ball and coin amounts, sets car purchase keys,
    /// then writes the extra key/value pairs.
    /// </summary>
    public void ApplyCode(string codeID, bool admin)
    {
        for (int i = 0; i < Unlocks.Count; i++)
        {
            if (Unlocks[i].name == codeID)
            {
                DDebugger.Log("ApplyCode");

               // This is the key checkCode reads, so the code reports 2 afterward.
               if(Unlocks[i].onlyOnce)
               {
                   DData.SetInt(Unlocks[i].name, 1);
               }

                if (Unlocks[i].balls > 0)
                {
                    CashMgr.addBall(Unlocks[i].balls, false);
                }

                if (Unlocks[i].coins > 0)
                {
                    CashMgr.addCash(Unlocks[i].coins, false);
                }

                // One of nine car names sets that car's purchase key to 1, "all" sets all nine,
                // and any other text, including an empty element, sets none.
                switch (Unlocks[i].car_ID)
                {
                    case "Rally":
                        DData.SetInt("RallyPurcased", 1);
                        break;

                    case "Limp":
                        DData.SetInt("LimpPurcased", 1);
                        break;

                    case "MBuggy":
                        DData.SetInt("MBuggyPurcased", 1);
                        break;

                    case "Muscle":
                        DData.SetInt("MusclePurcased", 1);
                        break;

                    case "HotRod":
                        DData.SetInt("HotRodPurcased", 1);
                        break;

                    case "Bug":
                        DData.SetInt("BugPurcased", 1);
                        break;

                    case "Van":
                        DData.SetInt("VanPurcased", 1);
                        break;

                    case "Truck":
                        DData.SetInt("TruckPurcased", 1);
                        break;

                    case "Coupe":
                        DData.SetInt("CoupePurcased", 1);
                        break;

                    case "all":
                        DData.SetInt("RallyPurcased", 1);
                        DData.SetInt("LimpPurcased", 1);
                        DData.SetInt("MBuggyPurcased", 1);
                        DData.SetInt("MusclePurcased", 1);
                        DData.SetInt("HotRodPurcased", 1);
                        DData.SetInt("BugPurcased", 1);
                        DData.SetInt("VanPurcased", 1);
                        DData.SetInt("TruckPurcased", 1);
                        DData.SetInt("CoupePurcased", 1);
                        break;
                }

               // Pairs are written in order, so a later pair with the same key overwrites an
               // earlier one.
               for (int ii = 0; ii < Unlocks[i]._keyValues.Count; ii++)
               {
                   DData.SetInt(Unlocks[i]._keyValues[ii].key, Unlocks[i]._keyValues[ii].values);
               }

            }
        }
    }

    /// <summary>
    /// Polls isDone once per frame, and a null or empty error counts as success. On failure it
    /// disposes the request, waits 5 seconds and starts a fresh copy of itself, retrying without
    /// limit. Malformed XML makes LoadXml throw instead, which ends the coroutine with no retry.
    /// </summary>
    IEnumerator loadSoccerID()
    {
        WWW www = new WWW(usersURL);
        while (!www.isDone)
        {
            yield return null;
        }
        if (www.error == string.Empty || www.error == null)
        {
            DDebugger.Log("usere load: ");

            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            // A null resolver stops the parser from fetching external DTDs or entities named in
            // the downloaded text.
            xmlDoc.XmlResolver = null;

            xmlDoc.LoadXml(www.text);

            ProcessSettings(xmlDoc.SelectNodes("Users/User"));

            www.Dispose();

        }
        else
        {
            DDebugger.Log("ERROR: soccerRallyID.xml" + www.error);

            www.Dispose();

            yield return new WaitForSeconds(5);

            StartCoroutine(loadSoccerID());
        }
    }

    /// <summary>
    /// Uses the same polling and retry scheme as loadSoccerID, for the unlock list.
    /// </summary>
    IEnumerator loadUnlocks()
    {
        WWW www = new WWW(unlockURL);
        while (!www.isDone)
        {
            yield return null;
        }
        if (www.error == string.Empty || www.error == null)
        {
            DDebugger.Log("unlock load load: ");

            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.XmlResolver = null;

            xmlDoc.LoadXml(www.text);

            www.Dispose();
           
            ProcessUnlock(xmlDoc.SelectNodes("Unlocks/Unlock"));

        }
        else
        {
            DDebugger.Log("ERROR: soccerRallyUnlock.xml" + www.error);

            www.Dispose();

            yield return new WaitForSeconds(5);

            StartCoroutine(loadUnlocks());
        }
    }

    /// <summary>
    /// StartCoroutine runs each loader up to its first yield immediately, so the URLs must be set
    /// first. The two downloads then run side by side and may finish in either order.
    /// </summary>
    void Start()
    {
        unlockURL = "http://appconfig.example/AppSettings/soccerRallyUnlock.xml?p=" + TimeToStringLookup.RandomString();
        usersURL = "http://appconfig.example/AppSettings/soccerRallyID.xml?p=" + TimeToStringLookup.RandomString();

        Debug.LogError(unlockURL);
        Debug.LogError(usersURL);

        StartCoroutine(loadSoccerID());
        StartCoroutine(loadUnlocks());
    }

    /// <summary>
    /// Each User node needs title and admin children. A missing child leaves SelectSingleNode null
    /// and the property access throws, as int.Parse does on non-numeric admin text; either stops
    /// the load and keeps the users added so far. Only the value 1 makes a user admin.
    /// </summary>
    private void ProcessSettings(XmlNodeList nodes)
    {
        foreach (XmlNode node in nodes)
        {
            
            User _u = new User();

            _u.email = node.SelectSingleNode("title").InnerText;

            if (int.Parse(node.SelectSingleNode("admin").InnerText) == 1)
            {
                _u.admin = true;
            }

            Users.Add(_u);
        }
    }

    /// <summary>
    /// Each Unlock node needs id, coins, balls, onlyOnce and car_ID, with the three numbers in
    /// integer form. keyValues is optional, but each of its children needs key and an integer
    /// value. The unlock is listed before its pairs are read, and the pairs still reach it because
    /// the list holds that same object.
    /// </summary>
    private void ProcessUnlock(XmlNodeList nodes)
    {
        foreach (XmlNode node in nodes)
        {
            Unlock _u = new Unlock();

            _u.name = node.SelectSingleNode("id").InnerText;

            _u.coins = int.Parse(node.SelectSingleNode("coins").InnerText);

            _u.balls = int.Parse(node.SelectSingleNode("balls").InnerText);

            if (int.Parse(node.SelectSingleNode("onlyOnce").InnerText) == 1)
            {
                _u.onlyOnce = true;
            }

            _u.car_ID = node.SelectSingleNode("car_ID").InnerText;

            Unlocks.Add(_u);

            if (node.SelectSingleNode("keyValues") != null)
            {
                for (int i = 0; i < node.SelectSingleNode("keyValues").ChildNodes.Count; i++)
                {
                    keyValues _k = new keyValues();

                    _k.key = node.SelectSingleNode("keyValues").ChildNodes[i].SelectSingleNode("key").InnerText;

                    _k.values = int.Parse(node.SelectSingleNode("keyValues").ChildNodes[i].SelectSingleNode("value").InnerText);

                    _u._keyValues.Add(_k);
                }
            }
        }
    }


    IEnumerator LoadNews()
    {
        string url = "http://appconfig.example/AppSettings/soccerRally2_News.xml";

        WWW www = new WWW(url);

        yield return www;

        if (www.error == null)
        {
            NewsDoc = new XmlDocument();
            NewsDoc.XmlResolver = null;

            NewsDoc.LoadXml(www.text);
        }
        else
        {
            DDebugger.Log("ERROR: " + www.error);
        }
    }


    public void addNewsItems()
    {
        if (NewsDoc == null)
        {
            return;
        }

        ProcessNews(NewsDoc.SelectNodes("NewsPosts/post"));
    }

    private void ProcessNews(XmlNodeList nodes)
    {
        foreach (XmlNode node in nodes)
        {
            bool locked = false;

            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                locked = true;
            }

            if (locked)
            {
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {
                    if (node.ChildNodes[i].LocalName == "bodyText")
                    {
                    
                    }

                    if (node.ChildNodes[i].LocalName == "image")
                    {
                    
                    }
                }
            }
        }
    }
}
