/*
 * Holds a UIRoot reference; its Awake, Start and Update methods are all empty.
 */
using UnityEngine;

public class ChangeAspect : MonoBehaviour
{
	public UIRoot root;
	
	private void Awake()
	{
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}
}
