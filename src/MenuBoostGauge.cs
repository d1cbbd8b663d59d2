/*
 * Shows a row of boost slots and fills them in exchange for in-game balls. Start runs on first
 * load, from Refresh and at the end of each fill coroutine. It derives the slot cap from purchase
 * counts, reads the saved fill count from MatchSettings and redraws nodes, prices and buttons from
 * it. FillSingle and FillAll charge through CashMgr before filling, while the FREE variants skip
 * the charge. Each fill writes the new count to MatchSettings.player1BoostCount and saves at once,
 * so the gauge and the saved settings stay in step. Show and Hide slide the panel by tweening its
 * local position.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class MenuBoostGauge : MonoBehaviour
{
    /// <summary>
    /// Slots currently lit. It mirrors MatchSettings.player1BoostCount and goes up by one for each
    /// node filled.
    /// </summary>
    public int amountFilled;
    /// <summary>
    /// Price charged by FillSingle; Start sets it to singleCost.
    /// </summary>
    public int buySingleCost;
    /// <summary>
    /// Price for filling every empty slot. It is discounted unless one or no slot is left, as
    /// worked out in Start.
    /// </summary>
    public int buyAllCost;

    public UILabel SingleCost;
    public UITable SingleTable;
    public UILabel AllCost;
    public UITable AllTable;
    public MenuButton SingleButton;
    public MenuButton AllButton;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null while no gauge exists.
    /// </summary>
    public static MenuBoostGauge instance;
    /// <summary>
    /// Cached in Start; Show and Hide tween it, so they rely on Start having run.
    /// </summary>
    private Transform thisTrans;

    /// <summary>
    /// Overwritten in Start from RemoteSettings.BoostBasePrice; the initial 5 only matters before
    /// Start.
    /// </summary>
    private int singleCost = 5;
    /// <summary>
    /// Set in Start to the saved fill count; it decides which nodes start lit.
    /// </summary>
    private int boostAmount = 3;
    /// <summary>
    /// One entry per possible slot; entries at or beyond the cap are hidden by Start.
    /// </summary>
    public BoostNode[] nodes;
    public UISprite RingSprite;
    /// <summary>
    /// The running slide tween. Show and Hide kill it before starting a new one, so two tweens
    /// never drive the position at once.
    /// </summary>
    private Sequence sequence;
    public bool fireNode;
    public float CoolDown;
    public bool boostEmpty;

    public GameObject BuyButtonsGo;
    public GameObject GetMoreButtonGo;


    void OnDestroy()
    {
        instance = null;
    }

    void Awake()
    {
        // Loading here, before any Start, lets Start read the saved boost count.
        instance = this;
        MatchSettings.LOAD();
    }

    public void Refresh()
    {
        Start();
    }

    private void Start()
    {
        BuyButtonsGo.SetActive(true);
        GetMoreButtonGo.SetActive(false);

        // The cap starts at three slots, and the two purchase checks below add one and two, so it
        // ends between 3 and 6. Each fill path repeats this block so the cap is current at fill
        // time.
        MatchSettings.player1BoostMax = 3;


        if (Unibiller.GetPurchaseCount("com.nordefen.SoccerRally2.Boost1") > 0)
        {
            DDebugger.LogError("BOOST");
            MatchSettings.player1BoostMax++;
        }
        if (Unibiller.GetPurchaseCount("com.nordefen.SoccerRally2.Boost2") > 0)
        {
            DDebugger.LogError("BOOST 2");
            MatchSettings.player1BoostMax++;
            MatchSettings.player1BoostMax++;
        }

        thisTrans = transform;
        singleCost = RemoteSettings.BoostBasePrice;

        float discount = RemoteSettings.BoostDiscount;
        SingleCost.text = "x" + singleCost;
        boostAmount = MatchSettings.player1BoostCount;

        amountFilled = MatchSettings.player1BoostCount;
        DDebugger.LogError("BOOST MAX = " + MatchSettings.player1BoostMax + "- amountFilled " + amountFilled);


        buySingleCost = singleCost;
        // Discounted total for the empty slots. For example, price 5, cap 4, 1 filled and discount
        // 0.8 give round(5 * 3 * 0.8) = 12.
        buyAllCost = Mathf.RoundToInt((singleCost) * (MatchSettings.player1BoostMax - amountFilled) * discount);
        AllCost.text = "x" + buyAllCost;

        // Slots past the cap get a smaller background and an invisible node, filled slots a
        // visible node, and empty slots an invisible one. The ready flag tells the fill methods
        // which slots to skip.
        for (int i = 0; i < nodes.Length; i++)
        {
            if (i >= MatchSettings.player1BoostMax)
            {
                nodes[i].BGTrans.localScale = new Vector3(12f, 13.5f, 0f);
                nodes[i].Node.alpha = 0f;
                nodes[i].NodeTrans.localScale = new Vector3(16f, 16f, 0f);
                continue;
            }

            if (i < boostAmount)
            {
                nodes[i].BGTrans.localScale = new Vector3(16f, 18f, 0f);
                nodes[i].Node.alpha = 1f;
                nodes[i].NodeTrans.localScale = new Vector3(16f, 16f, 0f);
                nodes[i].ready = true;
            }
            else
            {
                nodes[i].BGTrans.localScale = new Vector3(16f, 18f, 0f);
                nodes[i].Node.alpha = 0f;
                nodes[i].NodeTrans.localScale = new Vector3(16f, 16f, 0f);
                nodes[i].ready = false;
            }
        }

        // With one slot left or none, the bulk button is disabled and the label shows the
        // undiscounted price. For example, price 5, cap 4 and 3 filled give 5.
        if (amountFilled >= MatchSettings.player1BoostMax - 1)
        {
            AllButton.Disable();
            buyAllCost = Mathf.RoundToInt((singleCost) * (MatchSettings.player1BoostMax - amountFilled) * 1f);
            AllCost.text = "x" + buyAllCost;
        }

        // Full gauge: both buttons are disabled and labelled MAX.
        if (amountFilled >= MatchSettings.player1BoostMax)
        {
            AllButton.Disable();
            SingleButton.Disable();
            SingleCost.text = "MAX";
            AllCost.text = "MAX";
            // 6 is the highest cap the purchase checks can produce, so only below it does the
            // panel swap the buy buttons for the get-more button.
            if (MatchSettings.player1BoostMax != 6)
            {
                BuyButtonsGo.SetActive(false);
                GetMoreButtonGo.SetActive(true);
            }
        }        
    }

    public void Show()
    {
        if (sequence != null)
        {
            sequence.Kill();
        }

        // AutoKill releases the sequence once it finishes; the tween slides the panel to the
        // origin over 1 second, after a 2 second delay.
        sequence = new Sequence(new SequenceParms().AutoKill(true));
        sequence.Insert(2f, HOTween.To(thisTrans, 1f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutExpo)));
        sequence.Play();
    }

    public void Hide()
    {
        if (sequence != null)
        {
            sequence.Kill();
        }

        sequence = new Sequence(new SequenceParms().AutoKill(true));
        
        if (sequence != null)
        {
            sequence.Kill();
        }

        sequence = new Sequence(new SequenceParms().AutoKill(true));
        // Slides the panel 180 units down in half a second, with no delay.
        sequence.Insert(0f, HOTween.To(thisTrans, 0.5f, new TweenParms().Prop("localPosition", Vector3.down * 180).Ease(EaseType.EaseInExpo)));
        sequence.Play();
    }

    private void FillSingle()
    {
        // Not enough balls: report it and return before anything is spent or filled.
        if (buySingleCost > CashMgr.getTotalBalls())
        {
            DDebugger.LogError("NO BALLs");
            TournamentGarageMgr.instance.NotEnoughBalls("You do not have enough Golden Balls.");
            return;
        }

        print("FillSingle");
        CashMgr.spendBalls(buySingleCost);

        TournamentGarageMgr.instance._CashButton.ChangeTotalCash(false, false, true, false, 0);

        MatchSettings.player1BoostMax = 3;

        if (Unibiller.GetPurchaseCount("com.nordefen.SoccerRally2.Boost1") > 0)
        {
            DDebugger.LogError("BOOST");
            MatchSettings.player1BoostMax++;
        }
        if (Unibiller.GetPurchaseCount("com.nordefen.SoccerRally2.Boost2") > 0)
        {
            DDebugger.LogError("BOOST 2");
            MatchSettings.player1BoostMax++;
            MatchSettings.player1BoostMax++;
        }

        // Finds the lowest slot below the cap that is not ready, animates it in, and stops after
        // that one slot.
        for (int i = 0; i < nodes.Length; i++)
        {
            if (i >= MatchSettings.player1BoostMax)
            {
                break;
            }

            if (!nodes[i].ready)
            {
                // Fades the node in and grows it from scale 1 to 16 over 0.3 seconds while its
                // particles play.
                HOTween.To(nodes[i].Node, 0.3f, new TweenParms().Prop("alpha", 1));
                nodes[i].PFX.Play();
                nodes[i].NodeTrans.localScale = Vector3.one;
                HOTween.To(nodes[i].NodeTrans, 0.3f, new TweenParms().Prop("localScale", Vector3.one * 16f));
                nodes[i].ready = true;

                amountFilled++;

                // Saved at once, so the new count is stored before any later step runs.
                MatchSettings.player1BoostCount = amountFilled;
                MatchSettings.SAVE();

                buyAllCost = Mathf.RoundToInt((singleCost) * (MatchSettings.player1BoostMax - amountFilled) * RemoteSettings.BoostDiscount);
                AllCost.text = "x" + buyAllCost;

                // i is the index just filled, so i >= cap - 2 means at most one empty slot
                // remains. For example, cap 4 and i = 2 leave one slot, priced at the plain single
                // price.
                if (i >= MatchSettings.player1BoostMax - 2)
                {
                    AllButton.Disable();
                    buyAllCost = Mathf.RoundToInt((singleCost) * (MatchSettings.player1BoostMax - amountFilled) * 1f);
                    AllCost.text = "x" + buyAllCost;
                }

                // Last slot filled: both buttons are locked, labels show MAX, and the get-more
                // button replaces them. The tables are told to reposition because the label text
                // changed.
                if (i >= MatchSettings.player1BoostMax - 1)
                {
                    AllButton.Disable();
                    SingleButton.Disable();
                    SingleCost.text = "MAX";
                    AllCost.text = "MAX";
                    SingleTable.repositionNow = true;
                    AllTable.repositionNow = true;
                    BuyButtonsGo.SetActive(false);
                    GetMoreButtonGo.SetActive(true);
                }

                break;
            }
        }
    }

    private void FillAll()
    {
        // Compares against the total last computed by Start or FillSingle; if the balance is
        // short, nothing is spent.
        if (buyAllCost > CashMgr.getTotalBalls())
        {
            DDebugger.LogError("NO BALLs");
            TournamentGarageMgr.instance.NotEnoughBalls("You do not have enough Golden Balls.");
            return;
        }

        CashMgr.spendBalls(buyAllCost);

        TournamentGarageMgr.instance._CashButton.ChangeTotalCash(false, false, true, false, 0);

        print("FillAll");
        // The fill runs as a coroutine, so the balls are already spent when the first slot lights.
        StartCoroutine(FillAllWait());
    }

    /// <summary>
    /// Fills one slot without checking or spending balls.
    /// </summary>
    public void FillOneFREE()
    {
        print("FillOneFREE");
        StartCoroutine(FillOneWait());
    }

    public void FillAllFREE()
    {
        print("FillAllFREE");
        StartCoroutine(FillAllWait());
    }

    private IEnumerator FillAllWait()
    {
        print("FillAll");

        MatchSettings.player1BoostMax = 3;

        if (Unibiller.GetPurchaseCount("com.nordefen.SoccerRally2.Boost1") > 0)
        {
            DDebugger.LogError("BOOST");
            MatchSettings.player1BoostMax++;
        }
        if (Unibiller.GetPurchaseCount("com.nordefen.SoccerRally2.Boost2") > 0)
        {
            DDebugger.LogError("BOOST 2");
            MatchSettings.player1BoostMax++;
            MatchSettings.player1BoostMax++;
        }

        for (int i = 0; i < nodes.Length; i++) 
        {
            if (i >= MatchSettings.player1BoostMax)
            {
                break;
            }

            // The 0.1 second wait comes before every slot, filled or not, so slots light one after
            // another. For example, with 1 of 4 filled, the last slot lights after 0.4 seconds.
            yield return new WaitForSeconds(0.1f);

            if (!nodes[i].ready)
            {
                nodes[i].Node.alpha = 1f;

                nodes[i].PFX.Play();
                // Lit at scale 21 with no tween; the Start call at the end puts the scale back to
                // 16.
                nodes[i].NodeTrans.localScale = Vector3.one * 21f;
                nodes[i].ready = true;

                amountFilled++;

                MatchSettings.player1BoostCount = amountFilled;
                MatchSettings.SAVE();

                if (i >= MatchSettings.player1BoostMax - 1)
                {
                    AllButton.Disable();
                    SingleButton.Disable();
                    SingleCost.text = "MAX";
                    AllCost.text = "MAX";
                    BuyButtonsGo.SetActive(false);
                    GetMoreButtonGo.SetActive(true);
                }
            }
        }

        // After the loop, Start redraws every node, price and button from the saved count, which
        // also resets node scales to 16.
        yield return new WaitForEndOfFrame();
        Start();
    }

    private IEnumerator FillOneWait()
    {
        print("FillOneWait");

        MatchSettings.player1BoostMax = 3;

        if (Unibiller.GetPurchaseCount("com.nordefen.SoccerRally2.Boost1") > 0)
        {
            DDebugger.LogError("BOOST");
            MatchSettings.player1BoostMax++;
        }
        if (Unibiller.GetPurchaseCount("com.nordefen.SoccerRally2.Boost2") > 0)
        {
            DDebugger.LogError("BOOST 2");
            MatchSettings.player1BoostMax++;
            MatchSettings.player1BoostMax++;
        }

        for (int i = 0; i < nodes.Length; i++)
        {
            if (i >= MatchSettings.player1BoostMax)
            {
                break;
            }

            // The wait runs for each slot scanned, so the single fill lands after 0.1 seconds per
            // slot up to and including it. For example, with 2 filled, the third slot lights after
            // 0.3 seconds.
            yield return new WaitForSeconds(0.1f);

            if (!nodes[i].ready)
            {
                nodes[i].Node.alpha = 1f;

                nodes[i].PFX.Play();
                nodes[i].NodeTrans.localScale = Vector3.one * 21f;
                nodes[i].ready = true;

                amountFilled++;

                MatchSettings.player1BoostCount = amountFilled;
                MatchSettings.SAVE();

                if (i >= MatchSettings.player1BoostMax - 1)
                {
                    AllButton.Disable();
                    SingleButton.Disable();
                    SingleCost.text = "MAX";
                    AllCost.text = "MAX";
                    BuyButtonsGo.SetActive(false);
                    GetMoreButtonGo.SetActive(true);
                }

                // Only one slot is filled per call.
                break;
            }
        }

        yield return new WaitForEndOfFrame();
        Start();
    }

    private void GetMoreSlots()
    {
        print("GetMoreSlots");
        Store.instance.ShowStore(3);
    }
}
