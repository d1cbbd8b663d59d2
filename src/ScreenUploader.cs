using UnityEngine;
using System.Collections;

/// <summary>
/// Setting uploadNow from the inspector or code sends one screenshot; the flag is cleared at once
/// so it fires only once per set.
/// </summary>
public class ScreenUploader : MonoBehaviour
{
    public bool uploadNow = false;
    string screenShotURL = "http://screenshots.example/screenshot.php";
	void Update ()
    {
        if (uploadNow)
        {
            uploadNow = false;
            StartCoroutine(UploadPNG());
        }
	}

    IEnumerator UploadPNG()
    {
        // We should only read the screen buffer after rendering is complete
        yield return new WaitForEndOfFrame();
        
        // Create a texture the size of the screen, RGB24 format
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        // Apply is needed before encoding so the read pixels are in the texture data.
        tex.Apply();
        
        // Encode texture into PNG
        byte[] bytes = tex.EncodeToPNG();
        // The texture is destroyed right after encoding since only the PNG bytes are needed.
        Destroy(tex);
        
        // Create a Web Form
        WWWForm form = new WWWForm();
        form.AddField("action", "Upload Image");
        form.AddBinaryData("fileUpload", bytes, "screenShot" 
        + Random.Range(0,99999).ToString()+ ".png", "image/png");
        
        // Upload to a cgi script
        WWW w = new WWW(screenShotURL, form);
        yield return w;
        if (w.error != null)
        {
            print(w.error);
        }
        else
        {
            print("Finished Uploading Screenshot");
        }	
    }
}
