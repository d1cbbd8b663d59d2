/*
 * A serializable data holder with no methods that groups a car's transform, CarDynamics and
 * CarInput references, the BreakStart and BreakEnd positions, an offset, a color defaulting to
 * black, a point list that starts empty and two delta values.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CarTester {

    public Transform                trans;

    public CarDynamics              carDynamics;
    public CarInput                 input;

    public Vector3                  BreakStart;
    public Vector3                  BreakEnd;

    public Vector3                  offset;
    public Color                    color = Color.black;

    public List<Vector3>            points = new List<Vector3>();
    public float                    accelerationTestDelta;
    public float                    breakTestDelta;

}
