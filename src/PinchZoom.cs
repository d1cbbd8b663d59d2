/*
 * Moves this object along its local z axis with a two-finger pinch: finger spread changes pos,
 * kept between -1 and 1, and Curve maps pos to z, from -2 at -1 to 0.5 at 1.
 */
using UnityEngine;

public class PinchZoom : MonoBehaviour {

     public AnimationCurve Curve = new AnimationCurve(new Keyframe(-1, -10), new Keyframe(1, 0.5f));  
	 private Transform thisTrans;

     void Start () {

          

           thisTrans =  transform;
			Curve = new AnimationCurve(new Keyframe(-1, -2), new Keyframe(1, 0.5f));  
     }
	
     void Update () {

             if (Input.touches.Length >= 2)
             {
                 Vector2 finger1 = Input.GetTouch(0).position;
                 Vector2 finger2 = Input.GetTouch(1).position;
                 // When either touch begins, offset takes the current distance and the counters
                 // reset, so that frame's change is 0 and the gesture starts without a jump.
                 if (Input.GetTouch(0).phase == TouchPhase.Began)
	            {
		            offset = Vector2.Distance(finger1, finger2);
		            current = 0;
		            prev = 0;
	            }
	            if (Input.GetTouch(1).phase == TouchPhase.Began)
	            {
		             offset = Vector2.Distance(finger1, finger2);

		            current = 0;
		            prev = 0;
	            }
	            prev = current;
	            current = Vector2.Distance(finger1, finger2) - offset;
	            // The change is 1% of the distance gained this frame, capped at 0.3; spreading 20
	            // pixels in a frame raises pos by 0.2.
	            dif = (prev - current) * -0.01f;
                  dif = Mathf.Clamp (dif, -0.3f,0.3f);
	            pos = Mathf.Clamp (pos + dif, -1, 1);
	            Vector3 state =  new Vector3 (0,0, Curve.Evaluate(pos));
	          
			thisTrans.localPosition =  state;
             }
     }

    public float current;
    public float prev;
    public float pos;
    public float dif;
    public float offset;
}
