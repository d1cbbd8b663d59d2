/*
 * Forces a full garbage collection at the end of a frame, once 0.1 s after Start and again each
 * time collectNow is called.
 */
using System.Collections;
using UnityEngine;

public class GarbageCollecter : MonoBehaviour
{
    private void Start()
    {
        this.StartCoroutine(this.CollectAfterWithDelay(0.1f));
    }

    private IEnumerator CollectAfterWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        yield return new WaitForEndOfFrame();
        System.GC.Collect();
    }

    public void collectNow()
    {
        this.StartCoroutine(this.CollectAfter());
    }

    private IEnumerator CollectAfter()
    {
        yield return new WaitForEndOfFrame();
        System.GC.Collect();
    }
}
