/*
 * Each frame prints the sum of the angles between C's world position vector and those of A and B.
 */
using UnityEngine;

public class TriangleMathTester : MonoBehaviour 
{
	public Transform A;
	public Transform B;
	public Transform C;
	
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		float angle = Vector3.Angle(A.position, C.position) + Vector3.Angle(B.position, C.position);
		print("angle" + angle);
	}
}
