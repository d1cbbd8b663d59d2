/*
 * Fills the assigned cubemap from a temporary camera, one face at a time across several frames.
 * The camera is disabled and sees only layers 27 and 29. It sits one unit off this object on each
 * axis and is deactivated afterwards. Render reruns the same steps.
 */
using UnityEngine;
using System.Collections;

public class RenderCubeOnStart : MonoBehaviour {

    public Cubemap cube;
    
    IEnumerator Start()
    {
        
        if (cube)
        {
            GameObject go = new GameObject();
            Camera cam = go.AddComponent<Camera>();
            go.name = "__Cam";
            cam.depth = -1000;
            cam.farClipPlane = 10000;
            int extra = 1 << 27;
            int mask = 1 << 29;
            // The two bits are distinct, so adding them sets both layers, just as a bitwise OR
            // would.
            cam.cullingMask = extra + mask;
            cam.enabled = false;
            go.transform.position = transform.position + Vector3.one;
            go.transform.rotation = Quaternion.identity;
            int faceMask = 0;
            for (int i = 0; i < 6; i++)
            {
                // Bits 0 to 5 pick one face each, in Unity's cubemap face order. With two
                // end-of-frame waits on each side, every face takes about four frames.
                faceMask = 1 << i;
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
                go.camera.RenderToCubemap(cube, faceMask);
                cam.enabled = false;
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();

            }
            go.SetActive(false);
        }
        else
            yield return new WaitForEndOfFrame();
    }

    public void Render()
    {
        // Each call creates a new "__Cam" object; the earlier ones stay in the scene, inactive.
        StartCoroutine(Start());
    }
}
