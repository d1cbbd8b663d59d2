// Stands in for NGUI's LagPosition example script, which the game only names as a field type.
using UnityEngine;

public class LagPosition : MonoBehaviour {
}
