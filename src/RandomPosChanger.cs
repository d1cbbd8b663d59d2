/*
 * Repeatedly, every four seconds, moves this object ahead of trans with a random sideways offset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomPosChanger : MonoBehaviour
{
    public Transform trans;
    public int number;

    // Use this for initialization
    void Start ()
    {
        StartCoroutine(change());
	}

    IEnumerator change()
    {
        yield return new WaitForSeconds(4);

        // A number of 2 gives 20 units forward, plus up to ten units to either side.
        Vector3 pos = trans.position + Vector3.forward * (number * 10) + Vector3.left * Random.Range(-10f, 10f);
        transform.localPosition = pos;

        // Starting the coroutine again repeats the wait-and-move cycle.
        StartCoroutine(change());
    }

    // Update is called once per frame
    void Update ()
    {
		
	}
}
