using UnityEngine;

public class RandomTrans : MonoBehaviour {
    private UnityEngine.Transform thisTransform;
    private float x;
    private float y;

	// Use this for initialization
	void Start () {
        thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
        // Scale and position are re-rolled every frame: scale 50 to 100, position within 400 units
        // of the origin on x and y.
        thisTransform.localScale = Vector3.one * Random.Range(50f,100f);
        x = Random.Range(-400f, 400f);
        y = Random.Range(-400f, 400f);
        thisTransform.localPosition = new Vector3(x,y,0);
	}
}
