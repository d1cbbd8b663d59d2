/*
 * Keeps its object alive across scene loads and downloads a remote settings XML, with a random
 * string appended to the query so each request URL differs. The value of the "text" entry goes
 * into the static _text. Then the "legal" scene is loaded and any loading screen is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class Legal : MonoBehaviour {
	public static string _text;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
		RemoteSettings._url = "http://legal.example/legal.xml?p=" + TimeToStringLookup.RandomString();
		StartCoroutine(LoadRemote());
	}
	
	IEnumerator LoadRemote(){
		WWW www = new WWW(RemoteSettings._url);
		yield return www;
		// A null or empty error counts as success. On failure the coroutine waits five seconds,
		// logs the error and does not retry.
		if (www.error == string.Empty || www.error == null){
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver set, LoadXml does not fetch external resources such as DTDs.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(www.text);
			www.Dispose();
			ProcessSettings(xmlDoc.SelectNodes ("RemoteSettings/RemoteSettings"));
			
			Application.LoadLevel("legal");
			if(LoadingScreen.instance){
				Destroy(LoadingScreen.instance.gameObject);
			}
			Debug.LogError("LEGAL ISSUE");
			
		}else{
			yield return new WaitForSeconds(5);
			DDebugger.Log("ERROR REMOTE SETTINGS: " + www.error);
		}		
	}
	private void ProcessSettings(XmlNodeList nodes){
		foreach (XmlNode node in nodes) {
			// Each node needs a "title" child. Only the title "text" is used, and a later match
			// overwrites an earlier one.
			switch (node.SelectSingleNode ("title").InnerText) {
				case "text":
	    			_text = node.SelectSingleNode ("value").InnerText;
	    			break;
			}
		}
	}
}
