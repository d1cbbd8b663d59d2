// Stands in for NGUI 2.x's UIAtlas and UIFont: the sprite list of an atlas and a font's replacement link.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour {
	public class Sprite {
		public string name;
		public Rect outer;
		public Rect inner;
	}

	public List<Sprite> spriteList = new List<Sprite>();
}

public class UIFont : MonoBehaviour {
	public UIFont replacement;
}
