/*
 * At start, spawns a count-by-count grid of testOBJ copies on the horizontal plane, spaced by
 * spread; for example, count 50 gives 2500 objects.
 */
using UnityEngine;

public class StressTester : MonoBehaviour
{
	public GameObject testOBJ;
	public float spread = 1f;
	public int count = 50;

	private void Start()
	{
		for(int i = 0; i<count; i++)
			for(int j = 0; j<count; j++)
			{
				GameObject Go = Instantiate(testOBJ) as GameObject;
				Go.transform.position = (Vector3.left * (i * spread)) + (Vector3.forward * (j * spread));
			}
	}

	private void Update()
	{
	}
}
