using UnityEngine;

/// <summary>
/// One handling change of an upgrade: EffectStrength is added to the named physics value.
/// </summary>
[System.Serializable]
public class UpgradeEffects {

	public enum Effects
	{
		RigidBody_Mass,
		Axle_Front_Brakes,
		Axle_Front_Suspension_Travel,
		Axle_Front_Suspension_Rate,
		Axle_Front_Anti_Roll,
		Axle_Front_Forward_Grip_Factor,
		Axle_Front_Side_Grip_Factor,
		Axle_Rear_Brakes,
		Axle_Rear_Suspension_Travel,
		Axle_Rear_Suspension_Rate,
		Axle_Rear_Anti_Roll,
		Axle_Rear_Forward_Grip_Factor,
		Axle_Rear_Side_Grip_Factor,
		CarDynamics_Extra_Front_Side_Grip,
		CarDynamics_Extra_Side_Grip,
		CarDynamics_Extra_Front,
		Drivetrain_Engine_Inertia,
		Drivetrain_ShiftTime,
		Drivetrain_Multiplier,
		Drivetrain_Differential_Lock
	}

	public Effects effects;
	public float EffectStrength;
}
