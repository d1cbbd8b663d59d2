// Stand-in for the Graph Maker package: the game keeps a graph reference and derives a map node from the node base;
// neither is drawn.
using UnityEngine;

public class WMG_Node : MonoBehaviour {
}

public class WMG_Axis_Graph : MonoBehaviour {
}
