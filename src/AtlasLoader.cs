/*
 * Holds a target UIAtlas, three atlas name strings and a static iPadRetina flag; Awake does
 * nothing.
 */
using UnityEngine;

public class AtlasLoader : MonoBehaviour {
    public UIAtlas targetAtlas;
    public string _4XAtlas;
    public string _2XAtlas;
    public string _1XAtlas;

    public static bool iPadRetina;

    // Use this for initialization
    void Awake() {
    }
}
