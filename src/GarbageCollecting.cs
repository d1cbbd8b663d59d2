/*
 * Forces a full garbage collection on every fifth frame, counted by Time.frameCount.
 */
using UnityEngine;
using System;

public class GarbageCollecting : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        if (Time.frameCount % 5 == 0)
        {
            System.GC.Collect();
        }
    }
}
