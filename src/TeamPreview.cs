using UnityEngine;

public class TeamPreview : MonoBehaviour
{
	
	public Renderer[] meshRender;


	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{	
	}
}
