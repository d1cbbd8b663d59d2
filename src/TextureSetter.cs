/*
 * At start, sets the shader of this object's UITexture to Unlit/Transparent Colored.
 */
using UnityEngine;

public class TextureSetter : MonoBehaviour
{
	public bool car2;
	void Start ()
	{
		gameObject.GetComponent<UITexture>().shader = Shader.Find("Unlit/Transparent Colored");
	}

	void Update ()
	{
	}
}
