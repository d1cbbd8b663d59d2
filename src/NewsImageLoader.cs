/*
 * Downloads an image from a URL in a coroutine and copies it into a fresh texture. It then fades
 * out a placeholder box and loading label while fading the image in over 0.5 s. On error it only
 * logs the message, and the placeholders stay visible.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class NewsImageLoader : MonoBehaviour {
	public UITexture texture;
	public Texture2D newTexture;
	public GameObject TempBox;
	public GameObject TempLoading;

	public void LoadTexture (string url) {
		StartCoroutine( LoadTextureNow (url) );
	}

	IEnumerator LoadTextureNow (string url) {
		
		// LoadImageIntoTexture replaces this 128x128 size with the downloaded image's own
		// dimensions.
		newTexture = new Texture2D (128, 128, TextureFormat.RGB24, false);
		WWW www = new WWW(url);
		// Wait for download to complete
		yield return www;
		
		// assign texture
		if (www.error == null) {
			www.LoadImageIntoTexture(newTexture);
			// The scale is set after loading so it matches the image's size in pixels; a 640x480
			// image gives (640, 480, 1).
			texture.transform.localScale = new Vector3(newTexture.width, newTexture.height, 1);
			texture.mainTexture = newTexture;
			TempLoading.GetComponent<UILabel>().text = "Done";
			HOTween.To(TempBox.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.clear));
			HOTween.To(TempLoading.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.clear));
			HOTween.To(texture.GetComponent<UIColorAnimator>(), 0.5f, new TweenParms().Prop("color", Color.white));
		} else {
			Debug.Log("ERROR: " + www.error);
		}		
	}

	void Update () {
	
	}
}
