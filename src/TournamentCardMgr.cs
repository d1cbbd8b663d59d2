/*
 * Arranges a row of card transforms around one chosen card. MoveToHook reparents the card at the
 * given index under targetHook and slides it to (0, -250), sending lower indices to x -2000 and
 * higher ones to x 2000 under othersHook. MoveFromHook reparents them all back to this object and
 * tweens each to its entry in orignalPos. Show and ShowNumbered find a TournamentCard, store it in
 * tempCard for CloseOpenCard and toggle it.
 */
using UnityEngine;
using Holoville.HOTween;

public class TournamentCardMgr : MonoBehaviour
{

    public Transform targetHook;
    public Transform othersHook;

    public Transform[] transforms;
    /// <summary>
    /// Indexed in parallel with transforms; MoveFromHook reads one entry per transform.
    /// </summary>
    public Vector3[] orignalPos;

    TournamentCard tempCard;

    void Start()
    {

    }

    void Update()
    {

    }

    public void MoveToHook(int number)
    {
        int i = 0;
        for (int t = 0; t < transforms.Length; t++)
        {
            // Example with number 2 and five transforms: 0 and 1 go to x -2000, 2 goes to the
            // target hook, and 3 and 4 go to x 2000.
            if (number < t)
            {
                transforms[t].parent = othersHook.transform;
                // The scale is reset after reparenting, so each card keeps unit scale under its
                // new parent.
                transforms[t].localScale = Vector3.one;
                HOTween.To(transforms[t], 0.75f, new TweenParms().Prop("localPosition", new Vector3(2000, -250, 0)).Ease(EaseType.Linear));
            }
            else if (number == t)
            {
                transforms[t].parent = targetHook.transform;
                transforms[t].localScale = Vector3.one;
                HOTween.To(transforms[t], 0.75f, new TweenParms().Prop("localPosition", new Vector3(0, -250, 0)).Ease(EaseType.Linear));
            }
            else if (number > t)
            {
                transforms[t].parent = othersHook.transform;
                transforms[t].localScale = Vector3.one;
                HOTween.To(transforms[t], 0.75f, new TweenParms().Prop("localPosition", new Vector3(-2000, -250, 0)).Ease(EaseType.Linear));
            }
            i++;
        }
    }

    public void MoveFromHook()
    {
        for (int t = 0; t < transforms.Length; t++)
        {
            transforms[t].parent = this.transform;
            transforms[t].localScale = Vector3.one;
            HOTween.To(transforms[t], 0.75f, new TweenParms().Prop("localPosition", orignalPos[t]).Ease(EaseType.Linear));
        }
    }

    public void CloseOpenCard()
    {
        if (tempCard != null) tempCard.Hide();
    }

    public void Show(GameObject go)
    {
        // The clicked object is expected three levels below the card.
        TournamentCard card = go.transform.parent.parent.parent.GetComponent<TournamentCard>();
        tempCard = card;
        if (tempCard == null) DDebugger.LogError("LOG ERROR");
        if (card._state == TournamentCard.state.Closed)
        {
            card.Show();
            MoveToHook(card.code);
        }
        // Checked after the Closed branch, so whether both branches run depends on the state that
        // card.Show leaves.
        if (card._state == TournamentCard.state.Open)
        {
            card.Hide();
        }
    }

    public void ShowNumbered(GameObject go)
    {
        // Unlike Show, the card component must be on the passed object itself.
        TournamentCard card = go.GetComponent<TournamentCard>();
        tempCard = card;
        if (tempCard == null) DDebugger.LogError("LOG ERROR");

        if (card._state == TournamentCard.state.Closed)
        {
            card.Show();
            MoveToHook(card.code);
        }
        if (card._state == TournamentCard.state.Open)
        {
            card.Hide();
        }
    }

    void OnDestroy()
    {
        tempCard = null;
    }
}
