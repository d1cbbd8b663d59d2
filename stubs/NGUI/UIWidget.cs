// Stands in for NGUI 2.x's widgets (UIWidget, UISprite and its sliced/filled/tiled kinds, UILabel, UITexture):
// nothing is drawn; each widget keeps what the game sets and has a rectangle for layout and bounds.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Pivot pivot = Pivot.Center;
	Color mColor = Color.white;

	public Color color {
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha {
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	// Size of the widget's rectangle in its own transform's units: the transform's scale makes it real size.
	public virtual Vector2 relativeSize {
		get { return new Vector2(1f, 1f); }
	}

	// Lower-left corner of that rectangle, placed by the pivot (TopLeft spans x 0..1 and y -1..0).
	internal Vector2 minCorner {
		get {
			int p = (int)pivot;
			Vector2 size = relativeSize;
			return new Vector2((p % 3) * -0.5f * size.x, ((p / 3) * 0.5f - 1f) * size.y);
		}
	}

	// Snaps the widget to whole units.
	public virtual void MakePixelPerfect() {
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
	}
}

public class UISprite : UIWidget {
	public string spriteName;
	public UIAtlas atlas;
	public float fillAmount = 1f;

	// A simple or filled sprite takes the pixel size of its picture in the atlas; sliced and tiled ones keep theirs.
	public override void MakePixelPerfect() {
		base.MakePixelPerfect();
		if (atlas == null || this is UISlicedSprite || this is UITiledSprite) {
			return;
		}
		foreach (UIAtlas.Sprite s in atlas.spriteList) {
			if (s.name == spriteName) {
				transform.localScale = new Vector3(Mathf.Round(s.outer.width), Mathf.Round(s.outer.height), 1f);
				return;
			}
		}
	}
}

public class UISlicedSprite : UISprite {
}

public class UIFilledSprite : UISprite {
}

public class UITiledSprite : UISprite {
}

public class UILabel : UIWidget {
	public string text = "";
	public UIFont font;
	public Color effectColor = Color.black;

	// Without font metrics, each character counts half the font size wide and each line one size tall.
	public override Vector2 relativeSize {
		get {
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string line in lines) {
				longest = Mathf.Max(longest, line.Length);
			}
			return new Vector2(Mathf.Max(1f, longest * 0.5f), lines.Length);
		}
	}
}

public class UITexture : UIWidget {
	public Texture mainTexture;
	public Material material;
	public Shader shader;

	// Takes the pixel size of its texture.
	public override void MakePixelPerfect() {
		base.MakePixelPerfect();
		if (mainTexture != null) {
			transform.localScale = new Vector3(mainTexture.width, mainTexture.height, 1f);
		}
	}
}
