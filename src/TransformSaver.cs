using UnityEngine;

/// <summary>
/// Runs in edit mode so the defaults can be used from the editor.
/// </summary>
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
	
	/// <summary>
	/// Nothing in this class reads this flag; setDefaults has to be called directly.
	/// </summary>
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
	
	public void Save()
	{
	}
	
	public void Load()
	{
	}
	
	void setDefaults()
	{
		print("save DefaultsNow");
		defaultPos = transform.localPosition;
		defaultScale = transform.localScale;
	}
	
	/// <summary>
	/// Puts back the position and scale saved by setDefaults; if setDefaults never ran, both are
	/// zero vectors.
	/// </summary>
	public void loadDefaults()
	{
		transform.localPosition = defaultPos;
		transform.localScale = defaultScale;
	}
}
