/*
 * Plain per-player multiplayer data: name, ready value, car number, cash and paint layers; its
 * lifecycle methods do nothing.
 */
using UnityEngine;

public class MultiplayerStats : MonoBehaviour {
	public string playerName;
	public int ready;
	public int CarNumber;
	public int cash;

	public PaintLayers _PaintLayers;
	void Awake () {
	}
	
	void Start () {
	
	}
}
