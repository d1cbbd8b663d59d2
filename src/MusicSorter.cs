using UnityEngine;
[ExecuteInEditMode] public class MusicSorter : MonoBehaviour {
	void OnEnable(){
		int i = 0;
		// IDs follow sibling order, so reordering children in the hierarchy renumbers every track.
		foreach(Transform child in transform){
			child.GetComponent<MusicTrack>().ID = i;
			child.name = i +"_"+child.GetComponent<MusicTrack>().artistName + child.GetComponent<MusicTrack>().name;
			i++;
		}
	} 
	void Update () {
	
	}
}
