/*
 * Stores a transform's local position, and optionally its scale, through DData under keys prefixed
 * by saveCode, and Load restores them. A separate pair of fields holds in-scene defaults. It runs
 * in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TransformSaver : MonoBehaviour
{
	public int			hasSaved;
	public bool			SaveNow;
	public bool     	LoadNow;
	private float		transX, transY, transZ;
	private float		scaleX, scaleY, scaleZ;
	
	public bool includeScale;
	public string saveCode;
	
	public Vector3 defaultPos;
	public Vector3 defaultScale;
	
	public bool setDefaultsNow;
	
	
	void Awake()
	{
		
	}
	
	// Use this for initialization
	void Start()
	{
		
	}
	
	
	// Update is called once per frame
	void Update()
	{
	}
	
	/// <summary>
	/// Snapshots position and scale into fields and marks hasSaved as 1. It always writes position,
	/// but writes scale only when includeScale is set.
	/// </summary>
	public void Save()
	{
		transX = transform.localPosition.x; transY = transform.localPosition.y; transZ = transform.localPosition.z;
		scaleX = transform.localScale.x; scaleY = transform.localScale.y; scaleZ = transform.localScale.z;
		hasSaved = 1;
		// Keys are saveCode plus a field name, so two savers with the same saveCode read and write
		// the same entries.
		DData.SetInt(saveCode + "hasSaved", hasSaved);
		DData.SetFloat(saveCode + "transX", transX);
		DData.SetFloat(saveCode + "transY", transY);
		DData.SetFloat(saveCode + "transZ", transZ);
		if(includeScale)
		{
			DData.SetFloat(saveCode + "scaleX", scaleX);
			DData.SetFloat(saveCode + "scaleY", scaleY);
			DData.SetFloat(saveCode + "scaleZ", scaleZ);
		}
	}
	
	/// <summary>
	/// Puts back the position, and the scale if included, stored by Save; with nothing stored the
	/// transform is left as it is.
	/// </summary>
	public void Load()
	{
		hasSaved = DData.GetInt(saveCode + "hasSaved");
		if(hasSaved == 0)
		{
			return;
		}
		transX = DData.GetFloat(saveCode + "transX");
		transY = DData.GetFloat(saveCode + "transY");
		transZ = DData.GetFloat(saveCode + "transZ");
		transform.localPosition = new Vector3(transX, transY, transZ);
		if(includeScale)
		{
			scaleX = DData.GetFloat(saveCode + "scaleX");
			scaleY = DData.GetFloat(saveCode + "scaleY");
			scaleZ = DData.GetFloat(saveCode + "scaleZ");
			transform.localScale = new Vector3(scaleX, scaleY, scaleZ);
		}
	}
	
	/// <summary>
	/// Copies the current local position and scale into defaultPos and defaultScale, which
	/// loadDefaults puts back.
	/// </summary>
	void setDefaults()
	{
		print("save DefaultsNow");
		defaultPos = transform.localPosition;
		defaultScale = transform.localScale;
	}
	
	public void loadDefaults()
	{
		transform.localPosition = defaultPos;
		transform.localScale = defaultScale;
	}
}
