/*
 * Strips rendering from a hierarchy. Awake walks every descendant: it removes renderers except on
 * objects named "LightGlow" and disables lights on objects named "Spotlight". A LightGlow object
 * is marked static and keeps only its first material. HardStrip does a similar walk with
 * DestroyImmediate, also removing mesh filters and probeHookUp components, and OnOff sets the
 * active state of a whole subtree.
 */
using UnityEngine;

public class RenderStripper : MonoBehaviour
{

    void Awak2e()
    {
        
    }

    void Awake()
	{
        RendererOnOff(gameObject, true);
    }

    void OnOff(GameObject obj, bool active)
    {

        foreach (Transform t in obj.transform)
        {
           
            // The recursion comes first, so the deepest objects change state before their parents.
            OnOff(t.gameObject, active);
            t.gameObject.SetActive(active);

        }



    }

    void RendererOnOff(GameObject obj, bool active)
    {
       
        foreach (Transform t in obj.transform)
        {
            if (t.renderer)
            {
                if (t.name != "LightGlow")
                {
                    // Only the renderer is removed; the object and its children stay, and the
                    // recursion below still visits them.
                    Destroy(t.gameObject.renderer);
                }
                else
                {
                    
                    t.gameObject.isStatic = true;
                    Material[] mats = new Material[1];
                    mats[0] = t.renderer.materials[0];
                    // Replaces the material list with a one-element array, dropping any extra
                    // materials.
                    t.renderer.sharedMaterials = mats;
                   
                }
            }
            if (t.name == "Spotlight")
            {
                t.light.enabled = false;
            }
            RendererOnOff(t.gameObject, active);
        }

    }

    public void HardStrip(GameObject obj)
    {

        foreach (Transform t in obj.transform)
        {
            if (t.renderer)
            {
                if (t.name != "LightGlow")
                {
                    // Passing true also allows destroying components that belong to assets. The
                    // component is removed at once rather than at the end of the frame.
                    DestroyImmediate(t.gameObject.renderer, true);
                    DestroyImmediate(t.gameObject.GetComponent<MeshFilter>(), true);
                    probeHookUp phu = t.gameObject.GetComponent<probeHookUp>();
                    DestroyImmediate(phu, true);
                }
                else
                {

                    t.gameObject.isStatic = true;
                    Material[] mats = new Material[1];
                    mats[0] = t.renderer.sharedMaterials[0];
                    t.renderer.sharedMaterials = mats;

                }
            }

            HardStrip(t.gameObject);

        }

    }

}
