/*
 * Awake deactivates this object when QualityMgr.ShaderQuality is not 0. For lens-dirt objects it
 * also hides the child named Plane, unless DData returns 1 for "GO_LE", which makes Awake return
 * early.
 */
using UnityEngine;

public class ShaderQualityDisable : MonoBehaviour
{
    public bool lensDirt;

	// Use this for initialization
	void Awake ()
	{
 
            if(QualityMgr.ShaderQuality != 0)
            {
                gameObject.SetActive(false);
            }
        if(lensDirt)
        {
            if (DData.GetInt("GO_LE") == 1)
            {
                return;
            }
            
				// FindChild looks for the name among direct children of this transform.
				Transform trans = transform.FindChild("Plane");
            if (trans)
            {
                trans.gameObject.SetActive(false);
            }
        }

        if(QualityMgr.ShaderQuality == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(false);
        }

    }
	

}
