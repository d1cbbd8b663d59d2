using UnityEngine;

/// <summary>
/// Has no behaviour; both methods are empty.
/// </summary>
public class SaveRenderTexture : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{

	}

	void UploadPNG ()
	{
		
	}

}
