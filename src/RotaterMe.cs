/*
 * Spins this object about its local up axis every frame.
 */
using UnityEngine;

public class RotaterMe : MonoBehaviour {
   public float speed = 10f;
   void Start () {}
  
   void Update () {
       // Multiplying by deltaTime makes speed degrees per second at any frame rate.
       transform.Rotate(Vector3.up * (Time.deltaTime * speed));
   }    
    void FixedUpdate () {}
}
