/*
 * Builds the tournament team list at startup. Each object tagged Respawn gets an ID equal to its
 * index in the found array, plus a button instance labelled and named after that object. Each
 * button is parented under parentToMe with its local position and scale reset, and then the
 * UITable is asked to lay them out.
 */
using UnityEngine;

public class TeamsMgr : MonoBehaviour
{
    GameObject[] _TournamentTeams;
    public GameObject _button;	
    public Transform parentToMe;
    public UITable _Uitable;
      
    void Start()
    {
        _TournamentTeams = GameObject.FindGameObjectsWithTag("Respawn");
        for(int i=0;i <_TournamentTeams.Length;i++)
        {
            _TournamentTeams[i].GetComponent<TournamentTeams>().ID = i;
            GameObject buttonTrans =  GameObject.Instantiate(_button) as GameObject;
            ButtonTournamentTeam _ButtonMenu =  buttonTrans.GetComponent<ButtonTournamentTeam>();
			
            _ButtonMenu.label.text = _TournamentTeams[i].GetComponent<TournamentTeams>().name;
            _ButtonMenu.name = _TournamentTeams[i].GetComponent<TournamentTeams>().name;
            buttonTrans.transform.parent = parentToMe;
            buttonTrans.transform.localPosition = Vector3.zero;
            buttonTrans.transform.localScale  = Vector3.one;
        }
         // Set once, after every button is added, so the table repositions them all together.
         _Uitable.repositionNow = true;
    }
	
    void Update()
    {
		
    }
}
