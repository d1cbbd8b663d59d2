using UnityEngine;

/// <summary>
/// The garage menus' sound effects, one AudioSource each, reached through the scene's instance.
/// </summary>
public class MenuSounds : MonoBehaviour
{
	public static MenuSounds instance;

	public AudioSource SwapMenu;
	public AudioSource SwapMenuBack;
	public AudioSource Padlock;
	public AudioSource ButtonDown;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		instance = null;
	}
}
