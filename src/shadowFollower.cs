using UnityEngine;

public class shadowFollower : MonoBehaviour {

	
	public Transform followMe;
	public Transform ball;
	public bool isBall;
	// Floor height the shadow lies on; the scene's SceneSettings gives it.
	public float shadowOffset = -0.347f;
	public ballScript _ballScript;

	Transform thisTransform ;

	int[] vertexIndices;
	public Vector3[] vertices;
	Mesh mesh;
	
	// Use this for initialization
	void Start () {
		

		
		thisTransform = transform;
		GameObject sceneSettings = GameObject.FindGameObjectWithTag("SceneSettings");
		if(sceneSettings) shadowOffset = sceneSettings.GetComponent<SceneSettings>().shadowOffset;
		
		
		
		MeshFilter meshFilter = (MeshFilter) GetComponent(typeof(MeshFilter));
		mesh = meshFilter.mesh;
		
		vertices = mesh.vertices;
		
	}
	

	
	void Update () {
		// Shadow stays on the floor height under the followed object's x and z.
		thisTransform.position = new Vector3( followMe.position.x , shadowOffset, followMe.position.z);
		if(!isBall) {
			// A car's shadow turns with the car and keeps its size.
			thisTransform.rotation = Quaternion.Euler(thisTransform.eulerAngles.x, followMe.eulerAngles.y, thisTransform.eulerAngles.z);
			return;
		}
		// Lerp clamps, so scale is 0.6 at ball height 1.5 or below, 0.8 at 1.5/0.6+1.5 ≈ 3.17 or
		// above; e.g. height 2.33 gives 0.7. Higher balls get larger shadows.
		float fLocalPosition = Mathf.Lerp(0.6f,0.8f,( followMe.position.y - 1.5f) * 0.6f ); 
		// The shadow dissolves with its ball.
		if(_ballScript) fLocalPosition *= 1f - _ballScript.shadowDissolve;
		thisTransform.localScale = new Vector3( fLocalPosition, fLocalPosition, fLocalPosition);
	}
}
