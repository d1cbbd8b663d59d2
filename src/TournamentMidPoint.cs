using UnityEngine;

public class TournamentMidPoint : MonoBehaviour
{

    /// <summary>
    /// Reference set in the Inspector; stays null until assigned.
    /// </summary>
    public TournamentEndNode EndNode;

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
}
