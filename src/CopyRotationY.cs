using UnityEngine;

[ExecuteInEditMode]
public class CopyRotationY : MonoBehaviour
{
    Transform thisTransform;

    public Transform TargetTransform;

	// Use this for initialization
	void Start ()
    {
        thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Keeps only the target's local Y angle and drops pitch and roll. Thanks to
        // ExecuteInEditMode this also runs in the editor.
        Vector3 V = TargetTransform.localRotation.eulerAngles;

        thisTransform.localRotation = Quaternion.Euler( 0, V.y , 0);
	    
    }
}
