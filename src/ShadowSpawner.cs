/*
 * Start waits two end-of-frames, then, unless DData returns 1 for "GO_SO", creates a copy of
 * shadowObject. It points the copy's shadowFollower at this transform and passes isBall. The copy
 * has no parent, so OnDestroy destroys it to keep it from outliving this object.
 */
using UnityEngine;
using System.Collections;

public class ShadowSpawner : MonoBehaviour
{

    public GameObject shadowObject;

    public GameObject spawnedObject;
    public shadowFollower shadow;
    public bool isBall;

	// Use this for initialization
	IEnumerator Start ()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        bool shouldSpawn = true;

        if (DData.GetInt("GO_SO") == 1)
        {
            shouldSpawn = false;
        }
        //render high shadows by default
        if (shouldSpawn)
        {
            spawnedObject = Instantiate(shadowObject) as GameObject;
            shadow = spawnedObject.GetComponent<shadowFollower>();
            shadow.followMe = transform;
            shadow.isBall = isBall;
        }
    }


    void OnDestroy()
    {
        if (spawnedObject)
        {
            Destroy(spawnedObject);

        }
    }
    
}
