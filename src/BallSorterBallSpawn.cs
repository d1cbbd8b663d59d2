/*
 * Marks a ball spawn point and its colour, drawing a coloured sphere in the editor.
 */
using UnityEngine;

public class BallSorterBallSpawn : MonoBehaviour {
    
    public enum ballColor
    {
        RED,
        BLUE
    }
    public ballColor _color;

    void OnDrawGizmos()
    {
        if (_color == ballColor.BLUE)
        {
            Gizmos.color = new Color(0f, 0f, 1f, 0.5f);
        }
        if (_color == ballColor.RED)
        {
            Gizmos.color = new Color(1f, 0f, 0f, 0.5f);
        }
        // Red spawns draw half-transparent red and blue spawns half-transparent blue, each with a
        // fixed radius of 1.6.
        Gizmos.DrawSphere(transform.position, 1.6f);
    }
}
