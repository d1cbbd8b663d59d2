// Stands in for the HUD Text add-on for NGUI (with this game's RemoveAllEnt): each Add shows a label under this
// object that stays for its duration, then fades out over a second and is removed.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour {
	class Entry {
		public UILabel label;
		public float stay;
		public float age;
	}

	List<Entry> mList = new List<Entry>();

	public void Add(object obj, Color c, float stayDuration) {
		GameObject go = new GameObject("HUDText entry");
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		go.layer = gameObject.layer;
		Entry e = new Entry();
		e.label = go.AddComponent<UILabel>();
		e.label.text = obj.ToString();
		e.label.color = c;
		e.stay = stayDuration;
		mList.Add(e);
	}

	public void RemoveAllEnt() {
		foreach (Entry e in mList) {
			Destroy(e.label.gameObject);
		}
		mList.Clear();
	}

	void Update() {
		for (int i = mList.Count - 1; i >= 0; i--) {
			Entry e = mList[i];
			e.age += Time.deltaTime;
			if (e.age >= e.stay + 1f) {
				Destroy(e.label.gameObject);
				mList.RemoveAt(i);
			} else if (e.age > e.stay) {
				e.label.alpha = e.stay + 1f - e.age;
			}
		}
	}
}
