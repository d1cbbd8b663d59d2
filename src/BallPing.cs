/*
 * Pushes this rigidbody away from any bumper (layer 10) or wall (layer 15) it touches, scaling the
 * push by a per-surface force amount. Because OnCollisionStay calls OnCollisionEnter, the push is
 * applied again on every physics step while contact lasts.
 */
using UnityEngine;

public class BallPing : MonoBehaviour
{
    Transform thisTransform;
    Rigidbody thisRigidBody;

    public float pingAmount = 2200.0f;
    public float pingWallAmount = 1200.0f;

    // Use this for initialization
    void Start()
    {
        // The rigidbody and transform are cached once, so each collision callback reuses them.
        thisRigidBody = rigidbody;
        thisTransform = transform;
    }

    void OnCollisionEnter(Collision collision)
    {
        // Contacts are scanned in order; the first bumper or wall contact decides the push, and
        // other layers are skipped.
        foreach (ContactPoint c in collision.contacts)
        {
            int colObjLayer = c.otherCollider.gameObject.layer; 
            switch (colObjLayer)
            {
                case 10: // Bumper
                case 15: // Wall

                    // The vector from the contact point to this object's position points away from
                    // the surface; its length is not normalized.
                    Vector3 ping = thisTransform.position - c.point;
                    if (colObjLayer == 10)
                    {
                        // The bumper's velocity comes from the rigidbody on its parent.
                        // Mathf.Clamp01 maps each axis into 0..1, so a bumper x velocity of 0.5
                        // gives a factor of 2200 * 0.5 = 1100, while -3 gives 0.
                        Vector3 otherVelocity = c.otherCollider.transform.parent.rigidbody.velocity;
                        ping = new Vector3(ping.x * pingAmount * Mathf.Abs(Mathf.Clamp01(otherVelocity.x)), 
                                           0, ping.z * pingAmount * Mathf.Abs(Mathf.Clamp01(otherVelocity.z)));
                    }
                    else
                    {
                        // Walls push with the fixed pingWallAmount on x and z; the y component is
                        // zeroed for both bumpers and walls.
                        ping = new Vector3(ping.x * pingWallAmount,
                                           0, ping.z * pingWallAmount);
                    }
                    thisRigidBody.AddForce(ping);

                    // Returning after the first match means at most one force is applied per
                    // callback.
                    return;
            }
        }
    }

    void OnCollisionStay(Collision collision)
    {
        OnCollisionEnter(collision);
    }
}
