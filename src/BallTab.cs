/*
 * Holds the ball, cross and tick sprites of a tab, plus an activated flag and an integer colour.
 */
using UnityEngine;

public class BallTab : MonoBehaviour {

    public UISprite ball;
    public UISprite cross;
    public UISprite tick;

    public bool activated;

    public int color;
}
