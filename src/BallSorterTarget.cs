/*
 * Scores balls of one colour that enter this trigger and reports each one to the BallSorterMgr.
 * Awake picks the manager, gives the target and its Blocker kinematic rigidbodies, and sets the
 * Blocker's layer and the accepted ball layer from the colour. Each counted ball is hidden. The
 * target either shrinks by shrinkFactor or, once maxBalls is reached, tweens away and deactivates
 * itself along with its Blocker and marker.
 */
using Holoville.HOTween;
using UnityEngine;

public class BallSorterTarget : MonoBehaviour {

    BallSorterMgr _BallSorterMgr;
    
    public GameObject Blocker;

    /// <summary>
    /// maxBalls 0 means there is no cap; otherwise the target hides once ballsCount equals it.
    /// </summary>
    public int ballsCount;
    public int maxBalls;

    public AudioSource clip;

    public enum ballColor
    {
        RED,
        BLUE
    }
    public ballColor _color;

    /// <summary>
    /// This is a scale multiplier applied per scored ball; 0 turns shrinking off.
    /// </summary>
    public float shrinkFactor = 0.0f;
    public bool disabled;
    public bool triggered;

    Transform thisTransform;

    public Transform waypointTransform;

    /// <summary>
    /// This is the ball layer accepted by this target, set in Awake: 25 for blue and 24 for red.
    /// </summary>
    int targetLayer = 0;
	// Use this for initialization
	void Awake () {
        // The first BallSorterMgr found is used; if the scene has none, indexing the array throws.
        BallSorterMgr[] ball_SorterMgr = FindObjectsOfType(typeof(BallSorterMgr)) as BallSorterMgr[];
        _BallSorterMgr = ball_SorterMgr[0];
        
        // Kinematic rigidbodies let these colliders take part in trigger and collision events
        // without being moved by physics.
        Rigidbody rb = Blocker.AddComponent<Rigidbody>();
        rb.isKinematic = true;

        Rigidbody rb2 = this.gameObject.AddComponent<Rigidbody>();
        rb2.isKinematic = true;

        thisTransform = transform;

        // A blue target puts its Blocker on layer 21 and accepts blue balls (25); a red one uses
        // layer 20 and red balls (24).
        if (_color == ballColor.BLUE)
        {
            Blocker.layer = 21;
            targetLayer = 25;
        }
        else
        {
            Blocker.layer = 20;
            targetLayer = 24;
        }
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnDrawGizm2os()
    {
        Gizmos.color = new Color(1f, 1f, 1f, 0.5f);
        Gizmos.DrawSphere(transform.position, transform.localScale.x * 0.5f);
    }

    void OnTriggerEnter(Collider other)
    {
        if (!disabled)
        { 
            // Once disabled, the target ignores every ball. Balls of the other colour pass without
            // being counted.
            if(other.gameObject.layer == targetLayer)
            {
                print("TRIGGER");
                ballScript ballColl = other.gameObject.GetComponent<ballScript>();

                // A ball's hitTarget flag makes sure it is counted only once, even if it re-enters
                // this or another target.
                if (!ballColl.hitTarget)
                {
                    ballColl.hitTarget = true;
                    
                    if (clip != null)
                    {
                        clip.Play();
                    }
                    // ballsCount goes up before the cap check, so with maxBalls 3 the third ball
                    // triggers HideTarget.
                    ballsCount++;

                    // The layer maps to the manager's code: red is 0 and blue is 1.
                    if (other.gameObject.layer == 24)
                    {
                        print("RED");
                        _BallSorterMgr.ballScored(0);
                    }
                    if (other.gameObject.layer == 25)
                    {
                        print("BLUE");
                        _BallSorterMgr.ballScored(1);
                    }

                    // With maxBalls 3 and shrinkFactor 0.8, the first two balls shrink the target
                    // to 0.8 and then 0.64 of its scale, and the third hides it. Reaching the cap
                    // hides without shrinking.
                    if (maxBalls != 0)
                    {
                        if (ballsCount == maxBalls)
                        {
                            HideTarget();
                        }
                        else if (shrinkFactor != 0)
                        {
                            ShrinkTarget();
                        }
                    }
                    else if (shrinkFactor != 0)
                    {
                        ShrinkTarget();
                    }

                    // Every counted ball is hidden by its own ballScript, after the target has
                    // been shrunk or hidden.
                    ballColl.hideBall();
                }
            }
        }
    }

    /// <summary>
    /// disabled is set before the tweens start, so balls arriving during the 0.75 s animation are
    /// ignored.
    /// </summary>
    void HideTarget()
    {
        disabled = true;

        Holoville.HOTween.HOTween.To(waypointTransform, 0.75f, new Holoville.HOTween.TweenParms().Prop("localScale", Vector3.zero).Ease(Holoville.HOTween.EaseType.EaseInOutElastic));
        // Only the Blocker tween has the completion callback, and both tweens share one duration.
        Holoville.HOTween.HOTween.To(Blocker.transform, 0.75f, new Holoville.HOTween.TweenParms().Prop("localScale", Vector3.zero).Ease(Holoville.HOTween.EaseType.EaseInOutElastic).OnComplete(HideTargetDone));
    }

    /// <summary>
    /// Deactivates the Blocker and this target; the marker has already been scaled to zero.
    /// </summary>
    void HideTargetDone()
    {
        Blocker.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Each tween starts from the current scale. The Blocker's end scale is taken from this
    /// target's scale, not from its own.
    /// </summary>
    void ShrinkTarget()
    {
        Holoville.HOTween.HOTween.To(thisTransform, 0.75f, new Holoville.HOTween.TweenParms().Prop("localScale", thisTransform.localScale * shrinkFactor).Ease(Holoville.HOTween.EaseType.EaseInOutElastic));
        Holoville.HOTween.HOTween.To(Blocker.transform, 0.75f, new Holoville.HOTween.TweenParms().Prop("localScale", thisTransform.localScale * shrinkFactor).Ease(Holoville.HOTween.EaseType.EaseInOutElastic));
        Holoville.HOTween.HOTween.To(waypointTransform, 0.75f, new Holoville.HOTween.TweenParms().Prop("localScale", waypointTransform.localScale * shrinkFactor).Ease(Holoville.HOTween.EaseType.EaseInOutElastic));
    }

    /// <summary>
    /// The outer wire sphere uses the opposite colour (a red target draws a blue outline), and the
    /// inner solid sphere uses the target's own colour.
    /// </summary>
    void OnDrawGizmos()
    {
        if (_color != ballColor.BLUE)
        {
            Gizmos.color = new Color(0f, 0f, 1f, 0.5f);
        }
        if (_color != ballColor.RED)
        {
            Gizmos.color = new Color(1f, 0f, 0f, 0.5f);
        }
       
        // The wire sphere's radius is half the x scale, which matches a unit sphere scaled by the
        // transform.
        Gizmos.DrawWireSphere(transform.position, transform.localScale.x * 0.5f);

            if (_color == ballColor.BLUE)
            {
                Gizmos.color = new Color(0f, 0f, 1f, 0.5f);
            }
            if (_color == ballColor.RED)
            {
                Gizmos.color = new Color(1f, 0f, 0f, 0.5f);
            }
            // The inner sphere is drawn at 0.4 of the x scale, so it sits inside the outline.
            Gizmos.DrawSphere(transform.position, transform.localScale.x * 0.4f);
    }
}
