using UnityEngine;

public class shadowBallFollower : MonoBehaviour {

	
	public Transform followMe;
	public Transform ball;

	Transform thisTransform ;

	int[] vertexIndices;
	public Vector3[] vertices;
	Mesh mesh;
	
	// Use this for initialization
	void Start () {
		

		
		thisTransform = transform;
		
		
		
		MeshFilter meshFilter = (MeshFilter) GetComponent(typeof(MeshFilter));
		mesh = meshFilter.mesh;
		
		vertices = mesh.vertices;
		
	}
	

	
	void Update () {
		// Shadow stays on a fixed floor height under the ball's x and z.
		thisTransform.position = new Vector3( followMe.position.x , -0.347f, followMe.position.z);
		// Lerp clamps, so scale is 0.6 at ball height 1.5 or below, 0.8 at 1.5/0.6+1.5 ≈ 3.17 or
		// above; e.g. height 2.33 gives 0.7. Higher balls get larger shadows.
		float fLocalPosition = Mathf.Lerp(0.6f,0.8f,( followMe.position.y - 1.5f) * 0.6f ); 
		thisTransform.localScale = new Vector3( fLocalPosition, fLocalPosition, fLocalPosition);
	}
}
