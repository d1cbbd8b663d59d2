/*
 * Keeps a line between startTransform and EndTransform aligned with a tagged ball and places a
 * separately created tracker object at its midpoint. Start finds the ball and creates the tracker,
 * but disables the component, so Update runs only once something enables it again; getTracker and
 * positionOnLine expose the results.
 */
using UnityEngine;
public class BallTracker : MonoBehaviour
{
    private Transform trackerTrans;
    public Transform BallTransform;
    public Transform startTransform;
    public Transform EndTransform;
    private float spacer = 0.5f;

    public bool LockX;
    public bool LockZ;
    
	void Start()
	{
        this.enabled = false;    
        GameObject ball = GameObject.FindGameObjectWithTag("ball");
        if (ball)
        {
            BallTransform = ball.transform;
        }
        GameObject trackerObject = new GameObject();
        trackerObject.name = gameObject.name + "tracker";
        trackerTrans = trackerObject.transform;
	}

    
    void Update()
    {
        if (BallTransform == null) 
        {
            return;
        }
        Vector3 ballPos = BallTransform.position;
        Vector3 endPos = EndTransform.position;
        
	    // With LockX, start takes End's previous x and End takes the ball's x: ball x 4 and End x
	    // 10 give start x 10 and End x 4. LockZ does the same on z.
	    if (LockX)
	    {
            ballPos.x = EndTransform.position.x;
	    }
	    if (LockZ)
	    {
            ballPos.z = EndTransform.position.z;
	    }
	    if (LockX)
	    {
            endPos.x = BallTransform.position.x;
	    }
	    if (LockZ)
	    {
            endPos.z = BallTransform.position.z;
	    }
        EndTransform.position = endPos;
        startTransform.position = ballPos;
        trackerTrans.position =  Vector3.Lerp(startTransform.position ,EndTransform.position,spacer);      
    }
    
    void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;

        Gizmos.DrawLine(startTransform.position, EndTransform.position);
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(Vector3.Lerp(startTransform.position ,EndTransform.position,0.5f),0.5f);

    }
    
    public Transform getTracker()
    {
        return trackerTrans;
    }
    
    /// <summary>
    /// A delta of 0 gives the start point and 1 gives End; Vector3.Lerp clamps delta to that range.
    /// </summary>
    public Vector3 positionOnLine(float delta)
    {
        return Vector3.Lerp(startTransform.position ,EndTransform.position, delta);
    }
}
