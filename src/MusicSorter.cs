/*
 * On enable, even in the editor, numbers each child's MusicTrack in order and renames the child
 * index_artist plus its base name.
 */
using UnityEngine;
[ExecuteInEditMode] public class MusicSorter : MonoBehaviour {
	void OnEnable(){
		int i = 0;
		foreach(Transform child in transform){
			child.GetComponent<MusicTrack>().ID = i;
			child.name = i +"_"+child.GetComponent<MusicTrack>().artistName + BaseName(child.GetComponent<MusicTrack>().name, child.GetComponent<MusicTrack>().artistName);
			i++;
		}
	} 
	private static string BaseName(string name, string artist){
		int u = name.IndexOf('_');
		int n;
		// For "7_BandSong" with artist "Band" this returns "Song", so renaming again only replaces
		// the index.
		if(u <= 0 || !int.TryParse(name.Substring(0, u), out n)) return name;
		string rest = name.Substring(u + 1);
		if(!string.IsNullOrEmpty(artist) && rest.StartsWith(artist)) rest = rest.Substring(artist.Length);
		return rest;
	}
	void Update () {
	
	}
}
