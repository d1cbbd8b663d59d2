/*
 * Downloads remote settings on start, and ProcessSettings compares the remote "NewsCount" with the
 * saved count. When the remote count is higher, it marks news as loaded, shows the news tab if the
 * menu is open and downloads the news XML. ProcessNews clears the content table and builds one
 * post per "post" element, adding body-text labels and image loaders in document order. The count
 * is saved only after a news download succeeds, so a failed download is tried again on the next
 * start.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class LoadXML : MonoBehaviour {
	public MainMenuMgr _MainMenuMgr;
	public Transform NewContentTable;
	public GameObject NewsPostPrefab,
	bodyTextPrefab,
	subTitlePrefab,
	imageLoaderPrefab;
	public NewsTab _tab;
	public bool loaded;
	XmlDocument NewsDoc;
	// Use this for initialization
	IEnumerator Start () {
		string url = "http://appsettings.example/AppSettings/soccerRally.xml";
		WWW www = new WWW(url);
		yield return www;
		// Here only a null error counts as success.
		if(www.error == null)
		{
    		DDebugger.Log("SETTINGS Loaded following XML " +  www.data);
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(www.text);
			www.Dispose();
			ProcessSettings(xmlDoc.SelectNodes ("RemoteSettings/RemoteSettings"));
		}else{
			DDebugger.Log("ERROR SETTINGS: " + www.error);
		}
	}
	
	/// <summary>
	/// News is fetched only when the remote "ios" count exceeds the saved count, e.g. saved 4 and
	/// remote 5 triggers a load. The remote count is saved once the news has loaded.
	/// </summary>
	void ProcessSettings(XmlNodeList nodes){
		foreach (XmlNode node in nodes) {
		    switch(node.SelectSingleNode("title").InnerText){
				case "NewsCount":
					int i = DData.GetInt("saveNewsCount");
					// int.Parse throws when the "ios" text is not a whole number.
					int val = int.Parse(node.SelectSingleNode("ios").InnerText);
					if(val > i){
						loaded = true;
						if(_MainMenuMgr.MenuOpen){
							_tab.Show();
						}
						StartCoroutine(LoadNews(val));
					}
					break;
			}
		}
	}
	
	IEnumerator LoadNews(int newsCount){
		string url = "http://appsettings.example/AppSettings/soccerRally2_News.xml";
		WWW www = new WWW(url);
		yield return www;
		if(www.error == null)
		{
    		DDebugger.Log(" NEWS NEWS Loaded following News XML " +  www.data);
			NewsDoc = new XmlDocument();
			NewsDoc.XmlResolver = null;
			NewsDoc.LoadXml(www.text);
			ProcessNews(NewsDoc.SelectNodes ("NewsPosts/post"));
			www.Dispose();
			DData.SetInt("saveNewsCount", newsCount);
		}else{
			DDebugger.Log("ERROR NEWS NEWS: " + www.error);
			www.Dispose();
		}
	}
	
	/// <summary>
	/// Rebuilds the posts from the last downloaded document; does nothing until a news download
	/// succeeds.
	/// </summary>
	public void addNewsItems(){
		if(NewsDoc == null)
			return;
		ProcessNews(NewsDoc.SelectNodes ("NewsPosts/post"));
	}
	
	void ProcessNews(XmlNodeList nodes){
		// Destroy takes effect at the end of the frame, so childCount does not shrink during this
		// loop and every old child is removed.
		for(int i = 0; i < NewContentTable.transform.childCount; i++){
			Destroy(NewContentTable.transform.GetChild(i).gameObject);
		}
		foreach (XmlNode node in nodes) {
			bool childExists = false;
			// childExists ends up true when the post has any child node at all.
			for(int i = 0; i < node.ChildNodes.Count; i++){
				childExists = true;
			}
			if(childExists){
				GameObject NewsPostGO = null;
				NewsPostGO = Instantiate(NewsPostPrefab) as GameObject;
				NewsPostGO.transform.parent = NewContentTable.transform;
				NewsPostGO.transform.localPosition = Vector3.zero;
				NewsPostGO.transform.localScale = Vector3.one;
				NewsPost _NewsPost = NewsPostGO.GetComponent<NewsPost>();
				// Each post needs a "title" child.
				_NewsPost.PostTitle.GetComponent<UILabel>().text = node.SelectSingleNode("title").InnerText;
				for(int i = 0; i < node.ChildNodes.Count; i++){
					if(node.ChildNodes[i].LocalName == "bodyText"){
						GameObject NewsbodyTextGO = Instantiate(bodyTextPrefab) as GameObject;	
						// Each element is named by its index among the post's child nodes, for
						// example "2" for the third child.
						NewsbodyTextGO.name = i.ToString();
						NewsbodyTextGO.transform.parent = _NewsPost.PostContentHandle;		
						NewsbodyTextGO.transform.localScale = new Vector3(22,22,1);
						NewsbodyTextGO.transform.localPosition = Vector3.zero;
						NewsbodyTextGO.GetComponent<UILabel>().text= node.ChildNodes[i].InnerText;
					}
					
					if(node.ChildNodes[i].LocalName == "image"){
						string link = string.Empty;
						
						// If several "link" children exist, the last one wins; with none, an empty
						// string is passed to LoadTexture.
						for(int j = 0; j < node.ChildNodes[i].ChildNodes.Count; j++){
							print(node.ChildNodes[i].ChildNodes[j].LocalName);
							if(node.ChildNodes[i].ChildNodes[j].LocalName == "link"){
							link = node.ChildNodes[i].ChildNodes[j].InnerText;
							}
						}
						GameObject imageLoaderGO = Instantiate(imageLoaderPrefab) as GameObject;	
						imageLoaderGO.transform.parent = _NewsPost.PostContentHandle;	
						imageLoaderGO.transform.localScale = Vector3.one;
						imageLoaderGO.transform.localPosition = Vector3.zero;
						NewsImageLoader _NewsImageLoader = imageLoaderGO.GetComponent<NewsImageLoader>();
						_NewsImageLoader.LoadTexture(link);
						imageLoaderGO.name = i.ToString();
					}
					
					
				}
					
				// Called once all of the post's content has been added.
				_NewsPost.UpdateBackround();
			}
		}
	}
}
