using UnityEngine;

public class PFXTest2 : MonoBehaviour {
	public ParticleSystem pfx;
	public ParticleEmitter emitter;
	public GameObject go;
	public Color colorz;
	// Use this for initialization
	void Start () {
	
		if (go)
		{
			EmitIT(go);
		}
	}

	/// <summary>
	/// Walks the whole hierarchy and emits two particles with infinite lifetime at each child whose
	/// name contains "locator".
	/// </summary>
	void EmitIT(GameObject obj)
	{
		foreach(Transform child in obj.transform)
		{
			if (child.name.Contains("locator"))
			{
				emitter.Emit(child.position,Vector3.zero,2,Mathf.Infinity,colorz);
			}
			EmitIT(child.gameObject);	
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
