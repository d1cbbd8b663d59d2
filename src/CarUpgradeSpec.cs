/*
 * Holds one upgrade specification as plain serialized fields, mostly in Target and Current pairs,
 * both for physics parameters and for the five display stats. The class has no behaviour of its
 * own; other classes read and write its fields. No method ties a Target to its Current, so keeping
 * each pair consistent is up to callers.
 */
using UnityEngine;

/// <summary>
/// Serializable lets Unity store instances held in serialized fields of components and show them in
/// the inspector.
/// </summary>
[System.Serializable]
public class CarUpgradeSpec 
{
	public bool specUsed;

	public float massTarget;
	public float massCurrent;

	public float powerMultiplierTarget;
	public float powerMultiplierCurrent;

	public float shiftTimeTarget;
	public float shiftTimeCurrent;

	public float engineInertiaTarget;
	public float engineInertiaCurrent;

	public float brakeFrictionTorqueTarget;
	public float brakeFrictionTorqueCurrent;

	public float FinalGearRatioTarget;
	public float FinalGearRatioCurrent;


	// CAR DEPENDENT STATS
	// RigidBody
	public float RigidBody_Mass_Target;
	// Axle Front
	public float Axle_Front_Brakes_Target;
	public float Axle_Front_Suspension_Travel_Target;
	public float Axle_Front_Suspension_Rate_Target;
	public float Axle_Front_Anti_Roll_Target;
	public float Axle_Front_Forward_Grip_Factor_Target;
	public float Axle_Front_Side_Grip_Factor_Target;
	// Axle Rear
	public float Axle_Rear_Brakes_Target;
	public float Axle_Rear_Suspension_Travel_Target;
	public float Axle_Rear_Suspension_Rate_Target;
	public float Axle_Rear_Anti_Roll_Target;
	public float Axle_Rear_Forward_Grip_Factor_Target;
	public float Axle_Rear_Side_Grip_Factor_Target;
	// CarDynamics
	public float CarDynamics_Extra_Front_Side_Grip_Target;
	public float CarDynamics_Extra_Side_Grip_Target;
	public float CarDynamics_Extra_Front_Target;
	// Drivetrain
	public float Drivetrain_Engine_Inertia_Target;
	public float Drivetrain_ShiftTime_Target;
	public float Drivetrain_Multiplier_Target;
	public float Drivetrain_Differential_Lock_Target;
	
	// RigidBody
	public float RigidBody_Mass_Current;
	// Axle Front
	public float Axle_Front_Brakes_Current;
	public float Axle_Front_Suspension_Travel_Current;
	public float Axle_Front_Suspension_Rate_Current;
	public float Axle_Front_Anti_Roll_Current;
	public float Axle_Front_Forward_Grip_Factor_Current;
	public float Axle_Front_Side_Grip_Factor_Current;
	// Axle Rear
	public float Axle_Rear_Brakes_Current;
	public float Axle_Rear_Suspension_Travel_Current;
	public float Axle_Rear_Suspension_Rate_Current;
	public float Axle_Rear_Anti_Roll_Current;
	public float Axle_Rear_Forward_Grip_Factor_Current;
	public float Axle_Rear_Side_Grip_Factor_Current;
	// CarDynamics
	public float CarDynamics_Extra_Front_Side_Grip_Current;
	public float CarDynamics_Extra_Side_Grip_Current;
	public float CarDynamics_Extra_Front_Current;
	// Drivetrain
	public float Drivetrain_Engine_Inertia_Current;
	public float Drivetrain_ShiftTime_Current;
	public float Drivetrain_Multiplier_Current;
	public float Drivetrain_Differential_Lock_Current;
	
	/// <summary>
	/// Display-level stats, kept apart from the raw physics values above; they share names with the
	/// values CarStatsPanel reads from the purchased spec and passes to its rings.
	/// </summary>
	public float Stat_TopSpeed_Target;
	public float Stat_ZeroToSixty_Target;
	public float Stat_Weight_Target;
	public float Stat_BreakingDistance_Target;
	public float Stat_Grip_Target;
	
	public float Stat_TopSpeed_Current;
	public float Stat_ZeroToSixty_Current;
	public float Stat_Weight_Current;
	public float Stat_BreakingDistance_Current;
	public float Stat_Grip_Current;

	public float Cost;

	public int UpgradeNumber;
	public int specNumber;

	public float average;

	public bool SpecsLocked;
}
