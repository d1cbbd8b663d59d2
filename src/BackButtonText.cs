/*
 * Holds two UILabel references and a temporary name string; ChangeBackText receives a title, but
 * both its body and ChangeBackTextDone's are empty.
 */
using UnityEngine;


public class BackButtonText : MonoBehaviour {

    public UILabel label;
    public UILabel label2;


    public string tempName;

    public void ChangeBackText(string title)
    {
    }

    void ChangeBackTextDone()
    { 
    
    }
}
