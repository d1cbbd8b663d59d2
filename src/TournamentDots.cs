/*
 * Shows a row of dot sprites, one per entry, under a UIGrid hook, with one dot enlarged as the
 * selected one. changeDots stores the count and states, shrinks the current dots and, after one
 * second, destroys the hook's children and builds new dots from the prefab. SelectedDot shrinks
 * every other dot and enlarges the given one, skipping a repeat of the last index. The static
 * instance refers to this component from Awake until OnDestroy.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

public class TournamentDots : MonoBehaviour
{
    public static TournamentDots instance;

    public GameObject dotPrefab;

    public Transform hook;
    public TournamentDots_Dot[] dotsList;

    private int tempDots;

    /// <summary>
    /// One state per dot; AddDots reads entries 0 to dotCount - 1.
    /// </summary>
    public int[] tempDotsState;
    /// <summary>
    /// -99 means no selection yet; it is reset on each rebuild, so the first SelectedDot call after
    /// a rebuild always applies.
    /// </summary>
    private int dotNumberLast = -99;

    void OnDestroy()
    {
        instance = null;
        for (int i = 0; i < hook.transform.childCount; i++)
        {
            Object.Destroy(hook.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < dotsList.Length; i++)
        {
            dotsList[i] = null;
        }
    }

    void Awake()
    {
        instance = this;
        for (int i = 0; i < hook.transform.childCount; i++)
        {
            // Object.Destroy takes effect at the end of the frame, so childCount stays the same
            // during the loop and GetChild(i) reaches every child.
            Object.Destroy(hook.transform.GetChild(i).gameObject);
        }
    }

    public void changeDots(int dotCount, int[] dotsState)
    {
        print("changeDots " + dotCount );
        tempDotsState = dotsState;
        tempDots = dotCount;
        for (int i = 0; i < dotsList.Length; i++)
        {
            dotsList[i].Hide();
        }
        // The one-second wait lets the 0.4 s hide tweens finish before the old dots are destroyed.
        StartCoroutine(addDotsAfter());
    }

    public void hideDots()
    {
        StartCoroutine(hideDotsNow());
    }

    IEnumerator hideDotsNow()
    {
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < dotsList.Length; i++)
        {
            dotsList[i].Hide();
        }
    }

    IEnumerator addDotsAfter()
    {
        yield return new WaitForSeconds(1);

        for (int i = 0; i < hook.transform.childCount; i++)
        {
            Object.Destroy(hook.transform.GetChild(i).gameObject);
        }
        AddDots(tempDots);
    }

    private void AddDots(int dotCount)
    {
        DDebugger.Log("AddDots " + dotCount);

        dotsList = new TournamentDots_Dot[dotCount];
        dotNumberLast = -99;

        for (int i = 0; i < dotCount; i++)
        {
            GameObject newDot = Instantiate(dotPrefab) as GameObject;
            newDot.transform.parent = hook;
            newDot.transform.localPosition = Vector3.zero;
            // Starts at zero scale, so Show grows the dot from nothing.
            newDot.transform.localScale = Vector3.zero;
            TournamentDots_Dot dot = newDot.GetComponent<TournamentDots_Dot>();

            // 0 gives an outline star, 1 a filled star and 2 a lock; any other value keeps the
            // prefab's sprite.
            switch (tempDotsState[i])
            {
                case 0:
                    dot.sprite.spriteName = "TrophyStar_Outline";
                    break;
                case 1:
                    dot.sprite.spriteName = "TrophyStar_Filled";
                    break;
                case 2:
                    dot.sprite.spriteName = "Lock_Mini";
                    break;
            }
            dot.sprite.MakePixelPerfect();
            if (i == 0)
            {
                // The first dot starts selected, so Show scales it to 1.2 while the others go to
                // 0.65.
                dot.selected = true;
            }
            dotsList[i] = dot;

            dot.Show();
        }
        // Asks the grid to lay out the new children.
        hook.GetComponent<UIGrid>().repositionNow = true;
    }

    public void SelectedDot(int dotNumber)
    {
        if (dotsList.Length == 0) return;
        if (dotNumberLast == dotNumber) return;
        dotNumberLast = dotNumber;
        for (int i = 0; i < dotsList.Length; i++)
        {
            if (i != dotNumber) dotsList[i].Deselect();
        }
        // An index at or past the end deselects every dot and selects none.
        if (dotNumber < dotsList.Length)
            dotsList[dotNumber].Select();
    }

}
