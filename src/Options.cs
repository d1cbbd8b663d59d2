/*
 * Process-wide static music and effects volumes, written by OptionsMusicSlider.
 */
using UnityEngine;

public class Options : MonoBehaviour {
	public static float musicVolume;
	public static float SFXVolume;

}
