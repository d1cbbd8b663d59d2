/*
 * Holds setup choices for two cars, each with an AI flag, a type index and a spec override. They
 * are static, so every instance and scene shares them.
 */
using UnityEngine;

public class CarSetupSettings : MonoBehaviour
{
    public static bool car1_AI;
    public static int car1_Type;
    public static bool car1_OverrideSpec;
    public static int car1_Spec;

    public static bool car2_AI;
    public static int car2_Type;
    public static bool car2_OverrideSpec;
    public static int car2_Spec;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {

    }


    public void SAVE()
    {
    }
    public void LOAD()
    {
    }
}
