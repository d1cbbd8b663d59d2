/*
 * Stores an order value; Awake does not use it.
 */
using UnityEngine;

public class SetRenderOrder : MonoBehaviour
{


    public int order;

	void Awake ()
    {


	}


}
