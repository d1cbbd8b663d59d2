/*
 * On Start, places the music banner if a MusicBanner instance exists. It goes at the bottom only
 * in a game scene where DData's "H2HMode" is 1, and on the left in every other case. The other
 * fields are only stored here.
 */
using UnityEngine;

public class SceneSettings : MonoBehaviour {

	public bool nightTime;

	public bool NoLights;

	public bool GameScene = true;

	public float shadowOffset = 0.1f;
	
	public void Start () {
	
		if(MusicBanner.instance)
		{
			if(GameScene)
			{
				if(DData.GetInt("H2HMode") == 1)
				{
					MusicBanner.instance.SetBannerBottem();
				}
				else{
					MusicBanner.instance.SetBannerLeft();
				}
			}
			else
			{
				MusicBanner.instance.SetBannerLeft();
			}
		}
		
	}
}
