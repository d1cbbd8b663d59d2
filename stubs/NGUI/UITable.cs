// Stands in for NGUI 2.x's UITable and UIGrid (with this game's reverseSorted): they lay their children out
// on Start and on the frame after repositionNow is set.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour {
	public enum Direction { Down, Up }

	// Children per row; 0 puts them all in one row.
	public int columns;
	public Direction direction = Direction.Down;
	public Vector2 padding = Vector2.zero;
	public bool sorted;
	public bool hideInactive = true;
	public bool repositionNow;

	void Start() {
		Reposition();
	}

	void LateUpdate() {
		if (repositionNow) {
			repositionNow = false;
			Reposition();
		}
	}

	// Each child's widget bounds fill a cell: a column is as wide as its widest cell and a row as tall as its
	// tallest, with padding on every side; each child sits at the top left of its cell.
	public void Reposition() {
		List<Transform> list = UIGrid.Children(transform, hideInactive, sorted, false);
		if (list.Count == 0) {
			return;
		}
		int cols = columns > 0 ? columns : list.Count;
		Bounds[] bounds = new Bounds[list.Count];
		float[] widths = new float[cols];
		float[] heights = new float[(list.Count + cols - 1) / cols];
		for (int i = 0; i < list.Count; i++) {
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
			Vector3 scale = list[i].localScale;
			b.SetMinMax(Vector3.Scale(b.min, scale), Vector3.Scale(b.max, scale));
			bounds[i] = b;
			widths[i % cols] = Mathf.Max(widths[i % cols], b.size.x);
			heights[i / cols] = Mathf.Max(heights[i / cols], b.size.y);
		}
		float x = 0f;
		float y = 0f;
		for (int i = 0; i < list.Count; i++) {
			Vector3 pos = list[i].localPosition;
			pos.x = x + padding.x - bounds[i].min.x;
			pos.y = direction == Direction.Down ? -(y + padding.y) - bounds[i].max.y : y + padding.y - bounds[i].min.y;
			list[i].localPosition = pos;
			x += widths[i % cols] + padding.x * 2f;
			if (i % cols == cols - 1) {
				x = 0f;
				y += heights[i / cols] + padding.y * 2f;
			}
		}
	}
}

public class UIGrid : MonoBehaviour {
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	// Cells per line; 0 puts them all on one line.
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;
	public bool reverseSorted;
	public bool hideInactive = true;
	public bool repositionNow;

	void Start() {
		Reposition();
	}

	void Update() {
		if (repositionNow) {
			repositionNow = false;
			Reposition();
		}
	}

	// Child i goes to cell i: along the line by cellWidth (rightwards) or cellHeight (downwards), then to the next line.
	public void Reposition() {
		List<Transform> list = Children(transform, hideInactive, sorted, reverseSorted);
		for (int i = 0; i < list.Count; i++) {
			int along = maxPerLine > 0 ? i % maxPerLine : i;
			int across = maxPerLine > 0 ? i / maxPerLine : 0;
			Vector3 pos = list[i].localPosition;
			if (arrangement == Arrangement.Horizontal) {
				pos.x = cellWidth * along;
				pos.y = -cellHeight * across;
			} else {
				pos.x = cellWidth * across;
				pos.y = -cellHeight * along;
			}
			list[i].localPosition = pos;
		}
	}

	// The children to lay out, in transform order or by name.
	internal static List<Transform> Children(Transform parent, bool hideInactive, bool sorted, bool reverse) {
		List<Transform> list = new List<Transform>();
		foreach (Transform child in parent) {
			if (!hideInactive || child.gameObject.activeSelf) {
				list.Add(child);
			}
		}
		if (sorted) {
			list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
			if (reverse) {
				list.Reverse();
			}
		}
		return list;
	}
}
