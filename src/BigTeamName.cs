/*
 * Holds a static reference to the live instance, moves the label 46 units down when H2HMode reads
 * 0, and clears the label text at start.
 */
using UnityEngine;
public class BigTeamName : MonoBehaviour
{
    public static BigTeamName instance;
    public UILabel label;

    void Awake()
    {
        instance = this;
    }
    
    void OnDestroy()
    {
        instance = null;
    }
    
	// Use this for initialization
	void Start()
    {
        if (DData.GetInt("H2HMode") == 0)
        {
            label.transform.localPosition = Vector3.down * 46; // single player
        }
        
        label.text = string.Empty;
	}


    void Update()
    {

    }



}
