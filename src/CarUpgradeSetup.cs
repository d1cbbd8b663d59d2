/*
 * Derives per-tier upgrade specs for one car from a car prefab and from the UpgradeNode components
 * that sit as grandchildren of this object. FindUpgrades reads the prefab's physics and stat
 * values into BaseSpec. It then builds FSpec through ASpec as a cascade: each tier starts from the
 * previous tier's accumulated Current values and adds the effects of the nodes tagged with its own
 * tier. FindForPurcased builds PurcasedSpec the same way, but from every purchased node, while
 * AverageSpec and AverageAISpec fill Target values by interpolating between two specs. FindDif and
 * FindDifStat then report Target minus Current for one value of a tier picked by an index from 0
 * to 5.
 */
using UnityEngine;

[System.Serializable]
public class CarUpgradeSetup : MonoBehaviour {
    public bool UpdateSpecs;
    /// <summary>
    /// Filled by FindUpgrades straight from the loaded prefab, with every Current equal to its
    /// Target. It is the starting point that FSpec copies, the base that FindForPurcased copies,
    /// and the lower end of interpolation in AverageAISpec and in some AverageSpec cases.
    /// </summary>
    public CarUpgradeSpec BaseSpec;
    /// <summary>
    /// Rebuilt by FindForPurcased as the base Current values plus the effects of every node marked
    /// purchased, whatever tier that node belongs to.
    /// </summary>
    public CarUpgradeSpec PurcasedSpec;
    /// <summary>
    /// Only AverageAISpec writes this spec, and it sets only the Target fields.
    /// </summary>
    public CarUpgradeSpec AveragedSpec;
    /// <summary>
    /// The six tier specs run from lowest (F) to highest (A). Start numbers them 0 to 5, and
    /// FindDif and FindDifStat use the same numbering to pick one.
    /// </summary>
    public CarUpgradeSpec FSpec;
    public CarUpgradeSpec ESpec;
    public CarUpgradeSpec DSpec;
    public CarUpgradeSpec CSpec;
    public CarUpgradeSpec BSpec;
    public CarUpgradeSpec ASpec;
    private float mass;
    private float powerMultiplier;
    private float shiftTime;
    private float engineInertia;
    private float brakeFrictionTorque;
    private float FinalGearRatio;
    /// <summary>
    /// Default interpolation factor for inspector use. AverageSpec and AverageAISpec in this class
    /// take their factor as a parameter instead of reading this field.
    /// </summary>
    public float averageNumber = 0.5f;
    public bool showBase;
    public bool showFSpec;
    public bool showESpec;
    public bool showDSpec;
    public bool showCSpec;
    public bool showBSpec;
    public bool showASpec;

    /// <summary>
    /// Unity calls this once before the first frame. It numbers the tiers 0 to 5 in the same order
    /// as the switches in FindDif and FindDifStat, so a change here has to be matched there or
    /// those lookups will read the wrong tier.
    /// </summary>
    void Start()
    {
        FSpec.specNumber = 0;
        ESpec.specNumber = 1;
        DSpec.specNumber = 2;
        CSpec.specNumber = 3;
        BSpec.specNumber = 4;
        ASpec.specNumber = 5;
        
    }

    /// <summary>
    /// Rebuilds BaseSpec and all six tier specs from scratch. The tiers must be built from F
    /// upward, because each one copies the Current values the previous tier ended with before
    /// adding its own nodes, so the order of the blocks below carries meaning.
    /// </summary>
    public void FindUpgrades()
    {
        print("FindUpgrades");

        // Cost and UpgradeNumber are only incremented by FindForSpec and are never overwritten by
        // CopySpec. Without this reset, a second call would add each tier's costs and node counts
        // on top of the first run's totals.
        ResetSpec(FSpec);
        ResetSpec(ESpec);
        ResetSpec(DSpec);
        ResetSpec(CSpec);
        ResetSpec(BSpec);
        ResetSpec(ASpec);

        // Expects an UpgradeCarNode on the same GameObject, whose carNumber selects which prefab
        // to read.
        UpgradeCarNode UpgradeCarNodeT = gameObject.GetComponent<UpgradeCarNode>();
        string carName = string.Empty;
        // A carNumber outside 0 to 13 matches no case and leaves carName empty, which is then
        // passed to Resources.Load as is.
        switch(UpgradeCarNodeT.carNumber)
        {
            case 0:
                carName = "Car_Rally_SR2";
                break;
            case 1:
                carName = "Car_Limp_SR2";
                break;
            case 2:
                carName = "Car_Buggy_SR2";
                break;
            case 3:
                carName = "Car_Muscle_SR2";
                break;
            case 4:
                carName = "Car_HotRod_SR2";
                break;
            case 5:
                carName = "Car_Monster_SR2";
                break;
            case 6:
                carName = "Car_Bug_SR2";
                break;
            case 7:
                carName = "Car_Van_SR2";
                break;
            case 8:
                carName = "Car_Truck_SR2";
                break;
            case 9:
                carName = "Car_Coupe_SR2";
                break;
            case 10:
                carName = "Car_Rally_Super_SR2";
                break;
            case 11:
                carName = "Car_Van_Super_SR2";
                break;
            case 12:
                carName = "Car_Muscle_Super_SR2";
                break;
            case 13:
                carName = "Car_Coupe_Super_SR2";
                break;
        }
        print("carName = " + carName);
        // Resources.Load returns an asset stored under a Resources folder, so every value read
        // below comes from the prefab asset itself, not from a car placed in the scene.
        GameObject writeCarRes = Resources.Load(carName) as GameObject;
        CarStats carStatsT = writeCarRes.GetComponent<CarStats>();
        // A missing CarStats component ends the method before BaseSpec is touched. The tiers are
        // then left as ResetSpec zeroed them, with no costs, no counts and zero Current values.
        if (!carStatsT)
        {
            DDebugger.LogError("Missing carStats");
            return;
        }
        CarDynamics carDynT = writeCarRes.GetComponent <CarDynamics>();
        Drivetrain drivetrainT = writeCarRes.GetComponent<Drivetrain>();
        // Both axles come from the same Axles component, which is fetched twice.
        Axle frontAxleT = writeCarRes.GetComponent<Axles>().frontAxle;
        Axle rearAxleT = writeCarRes.GetComponent<Axles>().rearAxle;

        // These single-value fields are kept apart from the detailed fields. CopySpec does not
        // copy them, so each tier block below copies them by hand. brakeFrictionTorqueCurrent
        // takes only the front axle's value.
        BaseSpec.massCurrent = writeCarRes.rigidbody.mass;
        BaseSpec.powerMultiplierCurrent = drivetrainT.powerMultiplier;
        BaseSpec.shiftTimeCurrent = drivetrainT.shiftTime;
        BaseSpec.engineInertiaCurrent = drivetrainT.engineInertia;
        BaseSpec.brakeFrictionTorqueCurrent = frontAxleT.brakeFrictionTorque;
        BaseSpec.FinalGearRatioTarget = drivetrainT.finalDriveRatio;

        // The Current block is the state the tier cascade starts from. FSpec copies exactly these
        // values before adding F-tier effects.
        BaseSpec.RigidBody_Mass_Current = writeCarRes.rigidbody.mass;
        BaseSpec.Axle_Front_Brakes_Current = frontAxleT.brakeFrictionTorque;
        BaseSpec.Axle_Front_Suspension_Travel_Current = frontAxleT.suspensionTravel;
        BaseSpec.Axle_Front_Suspension_Rate_Current = frontAxleT.suspensionRate;
        BaseSpec.Axle_Front_Anti_Roll_Current = frontAxleT.antiRollBarRate;
        BaseSpec.Axle_Front_Forward_Grip_Factor_Current = frontAxleT.forwardGripFactor;
        BaseSpec.Axle_Front_Side_Grip_Factor_Current = frontAxleT.sidewaysGripFactor;
        BaseSpec.Axle_Rear_Brakes_Current = rearAxleT.brakeFrictionTorque;
        BaseSpec.Axle_Rear_Suspension_Travel_Current = rearAxleT.suspensionTravel;
        BaseSpec.Axle_Rear_Suspension_Rate_Current = rearAxleT.suspensionRate;
        BaseSpec.Axle_Rear_Anti_Roll_Current = rearAxleT.antiRollBarRate;
        BaseSpec.Axle_Rear_Forward_Grip_Factor_Current = rearAxleT.forwardGripFactor;
        BaseSpec.Axle_Rear_Side_Grip_Factor_Current = rearAxleT.sidewaysGripFactor;
        BaseSpec.CarDynamics_Extra_Front_Side_Grip_Current = carDynT.extraFrontSideGrip;
        BaseSpec.CarDynamics_Extra_Side_Grip_Current = carDynT.extraSideGrip;
        BaseSpec.CarDynamics_Extra_Front_Current = carDynT.extraFrontGrip;
        BaseSpec.Drivetrain_Engine_Inertia_Current = drivetrainT.engineInertia;
        BaseSpec.Drivetrain_ShiftTime_Current = drivetrainT.shiftTime;
        BaseSpec.Drivetrain_Multiplier_Current = drivetrainT.powerMultiplier;
        BaseSpec.Drivetrain_Differential_Lock_Current = drivetrainT.differentialLockCoefficient;

        BaseSpec.Stat_TopSpeed_Current = carStatsT.TopSpeed;
        BaseSpec.Stat_ZeroToSixty_Current = carStatsT.ZeroToSixty;
        BaseSpec.Stat_Weight_Current = carStatsT.Weight;
        BaseSpec.Stat_BreakingDistance_Current = carStatsT.BreakingDistance;
        BaseSpec.Stat_Grip_Current = carStatsT.Grip;

        // The Target block mirrors the Current block, so every BaseSpec difference is zero.
        // BaseSpec's targets are also what AverageSpec and AverageAISpec interpolate from when the
        // base is chosen as the start.
        BaseSpec.RigidBody_Mass_Target = writeCarRes.rigidbody.mass;
        BaseSpec.Axle_Front_Brakes_Target = frontAxleT.brakeFrictionTorque;
        BaseSpec.Axle_Front_Suspension_Travel_Target = frontAxleT.suspensionTravel;
        BaseSpec.Axle_Front_Suspension_Rate_Target = frontAxleT.suspensionRate;
        BaseSpec.Axle_Front_Anti_Roll_Target = frontAxleT.antiRollBarRate;
        BaseSpec.Axle_Front_Forward_Grip_Factor_Target = frontAxleT.forwardGripFactor;
        BaseSpec.Axle_Front_Side_Grip_Factor_Target = frontAxleT.sidewaysGripFactor;
        BaseSpec.Axle_Rear_Brakes_Target = rearAxleT.brakeFrictionTorque;
        BaseSpec.Axle_Rear_Suspension_Travel_Target = rearAxleT.suspensionTravel;
        BaseSpec.Axle_Rear_Suspension_Rate_Target = rearAxleT.suspensionRate;
        BaseSpec.Axle_Rear_Anti_Roll_Target = rearAxleT.antiRollBarRate;
        BaseSpec.Axle_Rear_Forward_Grip_Factor_Target = rearAxleT.forwardGripFactor;
        BaseSpec.Axle_Rear_Side_Grip_Factor_Target = rearAxleT.sidewaysGripFactor;
        BaseSpec.CarDynamics_Extra_Front_Side_Grip_Target = carDynT.extraFrontSideGrip;
        BaseSpec.CarDynamics_Extra_Side_Grip_Target = carDynT.extraSideGrip;
        BaseSpec.CarDynamics_Extra_Front_Target = carDynT.extraFrontGrip;
        BaseSpec.Drivetrain_Engine_Inertia_Target = drivetrainT.engineInertia;
        BaseSpec.Drivetrain_ShiftTime_Target = drivetrainT.shiftTime;
        BaseSpec.Drivetrain_Multiplier_Target = drivetrainT.powerMultiplier;
        BaseSpec.Drivetrain_Differential_Lock_Target = drivetrainT.differentialLockCoefficient;

        BaseSpec.Stat_TopSpeed_Target = carStatsT.TopSpeed;
        BaseSpec.Stat_ZeroToSixty_Target = carStatsT.ZeroToSixty;
        BaseSpec.Stat_Weight_Target = carStatsT.Weight;
        BaseSpec.Stat_BreakingDistance_Target = carStatsT.BreakingDistance;
        BaseSpec.Stat_Grip_Target = carStatsT.Grip;

        // Example: the prefab's front side grip factor is 1.0, two F-tier nodes add 0.1 and 0.05,
        // and one E-tier node adds 0.2. FSpec ends at 1.15 and ESpec at 1.35, because ESpec copies
        // 1.15 before its own node is added.
        CopySpec(FSpec, BaseSpec);
        // These six fields are copied by hand because CopySpec skips them. FindForSpec never
        // changes them, so they stay equal to the base values in every tier.
        FSpec.massCurrent = BaseSpec.massCurrent;
        FSpec.powerMultiplierCurrent = BaseSpec.powerMultiplierCurrent;
        FSpec.shiftTimeCurrent = BaseSpec.shiftTimeCurrent;
        FSpec.engineInertiaCurrent = BaseSpec.engineInertiaCurrent;
        FSpec.brakeFrictionTorqueCurrent = BaseSpec.brakeFrictionTorqueCurrent;
        FSpec.FinalGearRatioTarget = BaseSpec.FinalGearRatioTarget;

        // Adds the effects of the F-tier nodes only, and sets FSpec's Cost and UpgradeNumber from
        // those nodes alone.
        FindForSpec(FSpec, UpgradeNode.Spec.F_Spec);

        // ESpec starts from FSpec's post-upgrade values, not from the base, so its Current values
        // include both F-tier and E-tier effects.
        CopySpec(ESpec, FSpec);
        ESpec.massCurrent = FSpec.massCurrent;
        ESpec.powerMultiplierCurrent = FSpec.powerMultiplierCurrent;
        ESpec.shiftTimeCurrent = FSpec.shiftTimeCurrent;
        ESpec.engineInertiaCurrent = FSpec.engineInertiaCurrent;
        ESpec.brakeFrictionTorqueCurrent = FSpec.brakeFrictionTorqueCurrent;
        ESpec.FinalGearRatioTarget = FSpec.FinalGearRatioTarget;

        FindForSpec(ESpec, UpgradeNode.Spec.E_Spec);

        CopySpec(DSpec, ESpec);
        DSpec.massCurrent = ESpec.massCurrent;
        DSpec.powerMultiplierCurrent = ESpec.powerMultiplierCurrent;
        DSpec.shiftTimeCurrent = ESpec.shiftTimeCurrent;
        DSpec.engineInertiaCurrent = ESpec.engineInertiaCurrent;
        DSpec.brakeFrictionTorqueCurrent = ESpec.brakeFrictionTorqueCurrent;
        DSpec.FinalGearRatioTarget = ESpec.FinalGearRatioTarget;

        FindForSpec(DSpec, UpgradeNode.Spec.D_Spec);

        CopySpec(CSpec, DSpec);
        CSpec.massCurrent = DSpec.massCurrent;
        CSpec.powerMultiplierCurrent = DSpec.powerMultiplierCurrent;
        CSpec.shiftTimeCurrent = DSpec.shiftTimeCurrent;
        CSpec.engineInertiaCurrent = DSpec.engineInertiaCurrent;
        CSpec.brakeFrictionTorqueCurrent = DSpec.brakeFrictionTorqueCurrent;
        CSpec.FinalGearRatioTarget = DSpec.FinalGearRatioTarget;

        FindForSpec(CSpec, UpgradeNode.Spec.C_Spec);

        CopySpec(BSpec, CSpec);
        BSpec.massCurrent = CSpec.massCurrent;
        BSpec.powerMultiplierCurrent = CSpec.powerMultiplierCurrent;
        BSpec.shiftTimeCurrent = CSpec.shiftTimeCurrent;
        BSpec.engineInertiaCurrent = CSpec.engineInertiaCurrent;
        BSpec.brakeFrictionTorqueCurrent = CSpec.brakeFrictionTorqueCurrent;
        BSpec.FinalGearRatioTarget = CSpec.FinalGearRatioTarget;

        FindForSpec(BSpec, UpgradeNode.Spec.B_Spec);

        CopySpec(ASpec, BSpec);
        ASpec.massCurrent = BSpec.massCurrent;
        ASpec.powerMultiplierCurrent = BSpec.powerMultiplierCurrent;
        ASpec.shiftTimeCurrent = BSpec.shiftTimeCurrent;
        ASpec.engineInertiaCurrent = BSpec.engineInertiaCurrent;
        ASpec.brakeFrictionTorqueCurrent = BSpec.brakeFrictionTorqueCurrent;
        ASpec.FinalGearRatioTarget = BSpec.FinalGearRatioTarget;

        // After this call, ASpec's Current values hold the base plus the effects of all six tiers.
        // Its Cost and UpgradeNumber still cover only the A-tier nodes.
        FindForSpec(ASpec, UpgradeNode.Spec.A_Spec);
    }

    /// <summary>
    /// Copies only the 25 detailed Current fields, physics and stats. Targets, Cost, UpgradeNumber,
    /// specNumber, specUsed, SpecsLocked and the single-value fields are left as they were on the
    /// target. Passing the same spec as target and source changes nothing.
    /// </summary>
    public void CopySpec(CarUpgradeSpec target, CarUpgradeSpec source)
    {
        target.RigidBody_Mass_Current = source.RigidBody_Mass_Current;
        target.Axle_Front_Brakes_Current = source.Axle_Front_Brakes_Current;
        target.Axle_Front_Suspension_Travel_Current = source.Axle_Front_Suspension_Travel_Current;
        target.Axle_Front_Suspension_Rate_Current = source.Axle_Front_Suspension_Rate_Current;
        target.Axle_Front_Anti_Roll_Current = source.Axle_Front_Anti_Roll_Current;
        target.Axle_Front_Forward_Grip_Factor_Current = source.Axle_Front_Forward_Grip_Factor_Current;
        target.Axle_Front_Side_Grip_Factor_Current = source.Axle_Front_Side_Grip_Factor_Current;
        target.Axle_Rear_Brakes_Current = source.Axle_Rear_Brakes_Current;
        target.Axle_Rear_Suspension_Travel_Current = source.Axle_Rear_Suspension_Travel_Current;
        target.Axle_Rear_Suspension_Rate_Current = source.Axle_Rear_Suspension_Rate_Current;
        target.Axle_Rear_Anti_Roll_Current = source.Axle_Rear_Anti_Roll_Current;
        target.Axle_Rear_Forward_Grip_Factor_Current = source.Axle_Rear_Forward_Grip_Factor_Current;
        target.Axle_Rear_Side_Grip_Factor_Current = source.Axle_Rear_Side_Grip_Factor_Current;
        target.CarDynamics_Extra_Front_Side_Grip_Current = source.CarDynamics_Extra_Front_Side_Grip_Current;
        target.CarDynamics_Extra_Side_Grip_Current = source.CarDynamics_Extra_Side_Grip_Current;
        target.CarDynamics_Extra_Front_Current = source.CarDynamics_Extra_Front_Current;
        target.Drivetrain_Engine_Inertia_Current = source.Drivetrain_Engine_Inertia_Current;
        target.Drivetrain_ShiftTime_Current = source.Drivetrain_ShiftTime_Current;
        target.Drivetrain_Multiplier_Current = source.Drivetrain_Multiplier_Current;
        target.Drivetrain_Differential_Lock_Current = source.Drivetrain_Differential_Lock_Current;
        target.Stat_TopSpeed_Current = source.Stat_TopSpeed_Current;
        target.Stat_ZeroToSixty_Current = source.Stat_ZeroToSixty_Current;
        target.Stat_Weight_Current = source.Stat_Weight_Current;
        target.Stat_BreakingDistance_Current = source.Stat_BreakingDistance_Current;
        target.Stat_Grip_Current = source.Stat_Grip_Current;
    }


    /// <summary>
    /// Adds into spec every effect from nodes whose tier equals targetSpec. Values accumulate with
    /// +=, so the caller must first load spec with its starting values, as FindUpgrades does with
    /// CopySpec; calling this twice on one spec would apply the tier's effects twice.
    /// </summary>
    public void FindForSpec(CarUpgradeSpec spec, UpgradeNode.Spec targetSpec)
    {
        // Enumerating a Transform yields its direct children, so this pair of loops visits
        // grandchildren only. Nodes placed directly under this object, or deeper than two levels,
        // are not seen.
        foreach (Transform t in transform)
        {
            foreach (Transform u in t)
            {
                // The component is used without a null check, so every grandchild is expected to
                // carry an UpgradeNode.
                UpgradeNode UpgradeNodeT = u.GetComponent<UpgradeNode>();
                // LOAD runs on every node, including those of other tiers, before spec, cost and
                // the effect lists are read from it.
                UpgradeNodeT.LOAD();
                if (UpgradeNodeT.spec == targetSpec)
                {
                    // These totals cover this tier's nodes only. Unlike the Current values, they
                    // are not carried from one tier to the next.
                    spec.UpgradeNumber ++;
                    spec.Cost += UpgradeNodeT.cost;

                    // Stat effects add their EffectStrength directly. Two TopSpeed entries of 3
                    // and 2 raise Stat_TopSpeed_Current by 5, and an enum value with no case here
                    // is ignored.
                    foreach (UpgradeStatEffects u2 in UpgradeNodeT.UpgradeStatEffectList._list)
                    {
                        switch(u2.statEffects)
                        {
                            case UpgradeStatEffects.StatEffects.TopSpeed:
                                spec.Stat_TopSpeed_Current += u2.EffectStrength;
                                break;
                            case UpgradeStatEffects.StatEffects.ZeroToSixty:
                                spec.Stat_ZeroToSixty_Current += u2.EffectStrength;
                                break;
                            case UpgradeStatEffects.StatEffects.Wieght:
                                spec.Stat_Weight_Current += u2.EffectStrength;
                                break;
                            case UpgradeStatEffects.StatEffects.BreakingDistance:
                                spec.Stat_BreakingDistance_Current += u2.EffectStrength;
                                break;
                            case UpgradeStatEffects.StatEffects.Grip:
                                spec.Stat_Grip_Current += u2.EffectStrength;
                                break;
                        }
                    }

                    // Each physics effect adds its EffectStrength to the matching Current field. A
                    // negative strength lowers it, such as a mass effect of -50 taking 1200 to
                    // 1150.
                    foreach (UpgradeEffects u2 in UpgradeNodeT.upgradeEffectList._list)
                    {
                        switch (u2.effects)
                        {
                            case UpgradeEffects.Effects.RigidBody_Mass:
                                spec.RigidBody_Mass_Current += u2.EffectStrength;         
                                break;
                            case UpgradeEffects.Effects.Axle_Front_Brakes:
                                spec.Axle_Front_Brakes_Current += u2.EffectStrength;
                               
                                break;
                            case UpgradeEffects.Effects.Axle_Front_Suspension_Travel:
                                spec.Axle_Front_Suspension_Travel_Current += u2.EffectStrength;
                               
                                break;
                            case UpgradeEffects.Effects.Axle_Front_Suspension_Rate:
                                spec.Axle_Front_Suspension_Rate_Current += u2.EffectStrength;
                                
                                break;
                            case UpgradeEffects.Effects.Axle_Front_Anti_Roll:
                                spec.Axle_Front_Anti_Roll_Current += u2.EffectStrength;
                                
                                break;
                            case UpgradeEffects.Effects.Axle_Front_Forward_Grip_Factor:
                                spec.Axle_Front_Forward_Grip_Factor_Current += u2.EffectStrength;
                                
                                break;
                            case UpgradeEffects.Effects.Axle_Front_Side_Grip_Factor:
                                spec.Axle_Front_Side_Grip_Factor_Current += u2.EffectStrength;
                              
                                break;
                            case UpgradeEffects.Effects.Axle_Rear_Brakes:
                                spec.Axle_Rear_Brakes_Current += u2.EffectStrength;
                                
                                break;
                            case UpgradeEffects.Effects.Axle_Rear_Suspension_Travel:
                                spec.Axle_Rear_Suspension_Travel_Current += u2.EffectStrength;
                                
                                break;
                            case UpgradeEffects.Effects.Axle_Rear_Suspension_Rate:
                                spec.Axle_Rear_Suspension_Rate_Current += u2.EffectStrength;
                               
                                break;
                            case UpgradeEffects.Effects.Axle_Rear_Anti_Roll:
                                spec.Axle_Rear_Anti_Roll_Current += u2.EffectStrength;
                               
                                break;
                            case UpgradeEffects.Effects.Axle_Rear_Forward_Grip_Factor:
                                spec.Axle_Rear_Forward_Grip_Factor_Current += u2.EffectStrength;
                                
                                break;
                            case UpgradeEffects.Effects.Axle_Rear_Side_Grip_Factor:
                                spec.Axle_Rear_Side_Grip_Factor_Current += u2.EffectStrength;
                               
                                break;
                            case UpgradeEffects.Effects.CarDynamics_Extra_Front_Side_Grip:
                                spec.CarDynamics_Extra_Front_Side_Grip_Current += u2.EffectStrength;
                               
                                break;
                            case UpgradeEffects.Effects.CarDynamics_Extra_Side_Grip:
                                spec.CarDynamics_Extra_Side_Grip_Current += u2.EffectStrength;
                            
                                break;
                            case UpgradeEffects.Effects.CarDynamics_Extra_Front:
                                spec.CarDynamics_Extra_Front_Current += u2.EffectStrength;
                              
                                break;
                            case UpgradeEffects.Effects.Drivetrain_Engine_Inertia:
                                spec.Drivetrain_Engine_Inertia_Current += u2.EffectStrength;
                                
                                break;
                            case UpgradeEffects.Effects.Drivetrain_ShiftTime:
                                spec.Drivetrain_ShiftTime_Current += u2.EffectStrength;
                               
                                break;
                            case UpgradeEffects.Effects.Drivetrain_Multiplier:
                                spec.Drivetrain_Multiplier_Current += u2.EffectStrength;
                               
                                break;
                            case UpgradeEffects.Effects.Drivetrain_Differential_Lock:
                                spec.Drivetrain_Differential_Lock_Current += u2.EffectStrength;
                                
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds PurcasedSpec from the base plus every purchased node, regardless of tier. It reads
    /// BaseSpec's Current values, so FindUpgrades must have filled them first.
    /// </summary>
    public void FindForPurcased()
    {
        DDebugger.LogWarning("FindForPurcased" + gameObject.name);
        // Copying the base over PurcasedSpec first restarts its Current values on every call, so
        // repeated calls do not stack effects. Its Cost, UpgradeNumber and Targets are left as
        // they were.
        CopySpec(PurcasedSpec, BaseSpec);
        foreach (Transform t in transform)
        {
            foreach (Transform u in t)
            {
                UpgradeNode UpgradeNodeT = u.GetComponent<UpgradeNode>();
                // LOAD runs before purchased is read, the same way FindForSpec loads each node
                // before reading its tier.
                UpgradeNodeT.LOAD();
                // Only the purchased flag filters here. A purchased node of any tier contributes,
                // while unpurchased nodes contribute nothing.
                if (UpgradeNodeT.purchased == true)
                {
                    foreach (UpgradeEffects u2 in UpgradeNodeT.upgradeEffectList._list)
                    {
                        switch (u2.effects)
                        {
                            case UpgradeEffects.Effects.RigidBody_Mass:
                                PurcasedSpec.RigidBody_Mass_Current += u2.EffectStrength;       
                                break;
                            case UpgradeEffects.Effects.Axle_Front_Brakes:
                                PurcasedSpec.Axle_Front_Brakes_Current += u2.EffectStrength;
                               
                                break;
                            case UpgradeEffects.Effects.Axle_Front_Suspension_Travel:
                                PurcasedSpec.Axle_Front_Suspension_Travel_Current += u2.EffectStrength;
                               
                                break;
                            case UpgradeEffects.Effects.Axle_Front_Suspension_Rate:
                                PurcasedSpec.Axle_Front_Suspension_Rate_Current += u2.EffectStrength;
                                
                                break;
                            case UpgradeEffects.Effects.Axle_Front_Anti_Roll:
                                PurcasedSpec.Axle_Front_Anti_Roll_Current += u2.EffectStrength;
                                
                                break;
                            case UpgradeEffects.Effects.Axle_Front_Forward_Grip_Factor:
                                PurcasedSpec.Axle_Front_Forward_Grip_Factor_Current += u2.EffectStrength;
                                
                                break;
                            case UpgradeEffects.Effects.Axle_Front_Side_Grip_Factor:
                                PurcasedSpec.Axle_Front_Side_Grip_Factor_Current += u2.EffectStrength;
                              
                                break;
                            case UpgradeEffects.Effects.Axle_Rear_Brakes:
                                PurcasedSpec.Axle_Rear_Brakes_Current += u2.EffectStrength;
                                
                                break;
                            case UpgradeEffects.Effects.Axle_Rear_Suspension_Travel:
                                PurcasedSpec.Axle_Rear_Suspension_Travel_Current += u2.EffectStrength;
                                
                                break;
                            case UpgradeEffects.Effects.Axle_Rear_Suspension_Rate:
                                PurcasedSpec.Axle_Rear_Suspension_Rate_Current += u2.EffectStrength;
                               
                                break;
                            case UpgradeEffects.Effects.Axle_Rear_Anti_Roll:
                                PurcasedSpec.Axle_Rear_Anti_Roll_Current += u2.EffectStrength;
                               
                                break;
                            case UpgradeEffects.Effects.Axle_Rear_Forward_Grip_Factor:
                                PurcasedSpec.Axle_Rear_Forward_Grip_Factor_Current += u2.EffectStrength;
                                
                                break;
                            case UpgradeEffects.Effects.Axle_Rear_Side_Grip_Factor:
                                PurcasedSpec.Axle_Rear_Side_Grip_Factor_Current += u2.EffectStrength;
                               
                                break;
                            case UpgradeEffects.Effects.CarDynamics_Extra_Front_Side_Grip:
                                PurcasedSpec.CarDynamics_Extra_Front_Side_Grip_Current += u2.EffectStrength;
                               
                                break;
                            case UpgradeEffects.Effects.CarDynamics_Extra_Side_Grip:
                                PurcasedSpec.CarDynamics_Extra_Side_Grip_Current += u2.EffectStrength;
                            
                                break;
                            case UpgradeEffects.Effects.CarDynamics_Extra_Front:
                                PurcasedSpec.CarDynamics_Extra_Front_Current += u2.EffectStrength;
                              
                                break;
                            case UpgradeEffects.Effects.Drivetrain_Engine_Inertia:
                                PurcasedSpec.Drivetrain_Engine_Inertia_Current += u2.EffectStrength;
                                
                                break;
                            case UpgradeEffects.Effects.Drivetrain_ShiftTime:
                                PurcasedSpec.Drivetrain_ShiftTime_Current += u2.EffectStrength;
                               
                                break;
                            case UpgradeEffects.Effects.Drivetrain_Multiplier:
                                PurcasedSpec.Drivetrain_Multiplier_Current += u2.EffectStrength;
                               
                                break;
                            case UpgradeEffects.Effects.Drivetrain_Differential_Lock:
                                PurcasedSpec.Drivetrain_Differential_Lock_Current += u2.EffectStrength;
                                
                                break;
                        }
                    }
                    // The stat loop writes fields the physics loop never touches, so the two loops
                    // can run in either order with the same result.
                    foreach (UpgradeStatEffects u2 in UpgradeNodeT.UpgradeStatEffectList._list)
                    {
                        switch(u2.statEffects)
                        {
                            case UpgradeStatEffects.StatEffects.TopSpeed:
                                PurcasedSpec.Stat_TopSpeed_Current += u2.EffectStrength;
                                break;
                            case UpgradeStatEffects.StatEffects.ZeroToSixty:
                                PurcasedSpec.Stat_ZeroToSixty_Current += u2.EffectStrength;
                                break;
                            case UpgradeStatEffects.StatEffects.Wieght:
                                PurcasedSpec.Stat_Weight_Current += u2.EffectStrength;
                                break;
                            case UpgradeStatEffects.StatEffects.BreakingDistance:
                                PurcasedSpec.Stat_BreakingDistance_Current += u2.EffectStrength;
                                break;
                            case UpgradeStatEffects.StatEffects.Grip:
                                PurcasedSpec.Stat_Grip_Current += u2.EffectStrength;
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Zeroes Cost, UpgradeNumber, the single-value Current fields (including
    /// FinalGearRatioCurrent, not FinalGearRatioTarget) and all 25 detailed Current fields.
    /// Targets, specNumber, specUsed and SpecsLocked survive a reset.
    /// </summary>
    public void ResetSpec(CarUpgradeSpec spec)
    {
        spec.Cost = 0;
        spec.UpgradeNumber = 0;
        spec.massCurrent = 0;
        spec.powerMultiplierCurrent = 0;
        spec.shiftTimeCurrent = 0;
        spec.engineInertiaCurrent = 0;
        spec.brakeFrictionTorqueCurrent = 0;
        spec.FinalGearRatioCurrent = 0;

        spec.RigidBody_Mass_Current = 0;
        spec.Axle_Front_Brakes_Current = 0;
        spec.Axle_Front_Suspension_Travel_Current = 0;
        spec.Axle_Front_Suspension_Rate_Current = 0;
        spec.Axle_Front_Anti_Roll_Current = 0;
        spec.Axle_Front_Forward_Grip_Factor_Current = 0;
        spec.Axle_Front_Side_Grip_Factor_Current = 0;
        spec.Axle_Rear_Brakes_Current = 0;
        spec.Axle_Rear_Suspension_Travel_Current = 0;
        spec.Axle_Rear_Suspension_Rate_Current = 0;
        spec.Axle_Rear_Anti_Roll_Current = 0;
        spec.Axle_Rear_Forward_Grip_Factor_Current = 0;
        spec.Axle_Rear_Side_Grip_Factor_Current = 0;
        spec.CarDynamics_Extra_Front_Side_Grip_Current = 0;
        spec.CarDynamics_Extra_Side_Grip_Current = 0;
        spec.CarDynamics_Extra_Front_Current = 0;
        spec.Drivetrain_Engine_Inertia_Current = 0;
        spec.Drivetrain_ShiftTime_Current = 0;
        spec.Drivetrain_Multiplier_Current = 0;
        spec.Drivetrain_Differential_Lock_Current = 0;
        spec.Stat_TopSpeed_Current = 0;
        spec.Stat_ZeroToSixty_Current = 0;
        spec.Stat_Weight_Current = 0;
        spec.Stat_BreakingDistance_Current = 0;
        spec.Stat_Grip_Current = 0;
    }

    /// <summary>
    /// Sets every Target of spec to a point between a lower "start" spec and a higher "influence"
    /// spec. It reads only the Target fields of those two specs, so the result depends on which
    /// neighbours were averaged earlier. For example, averaging FSpec before ESpec changes the
    /// start ESpec uses.
    /// </summary>
    public void AverageSpec(CarUpgradeSpec spec, float average)
    {

        print("AverageSpec");
        // These fresh instances are fallbacks. When spec matches none of the checks below, as with
        // ASpec, both ends of the interpolation keep the Target values a new CarUpgradeSpec starts
        // with.
        CarUpgradeSpec specStart = new CarUpgradeSpec();
        CarUpgradeSpec specInfluence = new CarUpgradeSpec();
        // The checks compare references, so only the spec object held in the matching field
        // selects a pair. The checks are independent ifs, but a given object matches at most one
        // of them.
        if (spec == FSpec)
        {
            print("FSPEC");
            specStart = BaseSpec;
            specInfluence = ESpec;
        }
        if (spec == ESpec)
        {
            print("ESPEC");
            specStart = FSpec;
            specInfluence = DSpec;
        }
        if (spec == DSpec)
        {
            print("DSPEC");
            // From DSpec upward, the start is the tier below only if that tier's specUsed is set;
            // otherwise the interpolation starts from the base. FSpec and ESpec always start from
            // BaseSpec and FSpec respectively.
            if (ESpec.specUsed)
            {
                specStart = ESpec;
            }
            else
            {
                specStart = BaseSpec;
            }
            specInfluence = CSpec;
        }
        if (spec == CSpec)
        {
            print("CSPEC");
            if (DSpec.specUsed)
            {
                specStart = DSpec;
            }
            else
            {
                specStart = BaseSpec;
            }
            specInfluence = BSpec;
        }
        if (spec == BSpec)
        {
            if (CSpec.specUsed)
            {
                specStart = CSpec;
            }
            else
            {
                specStart = BaseSpec;
            }
            // The influence is always the tier directly above, whether or not that tier is marked
            // as used.
            specInfluence = ASpec;
        }
        // Mathf.Lerp clamps its factor to 0..1. An average of 0 returns the start target, and 1
        // returns the influence target.
        float use = average;

        // Each value is interpolated and then rounded to two decimals by scaling by 100, rounding
        // and scaling back. Example: start 0.8, influence 0.93 and average 0.3 give 0.839, then
        // 83.9, then 84, so the stored value is 0.84.
        spec.RigidBody_Mass_Target = Mathf.Round(Mathf.Lerp(specStart.RigidBody_Mass_Target, specInfluence.RigidBody_Mass_Target, use) * 100) / 100;
        spec.Axle_Front_Brakes_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Front_Brakes_Target, specInfluence.Axle_Front_Brakes_Target, use) * 100) / 100;
        spec.Axle_Front_Suspension_Travel_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Front_Suspension_Travel_Target, specInfluence.Axle_Front_Suspension_Travel_Target, use) * 100) / 100;
        spec.Axle_Front_Suspension_Rate_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Front_Suspension_Rate_Target, specInfluence.Axle_Front_Suspension_Rate_Target, use) * 100) / 100;
        spec.Axle_Front_Anti_Roll_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Front_Anti_Roll_Target, specInfluence.Axle_Front_Anti_Roll_Target, use) * 100) / 100;
        spec.Axle_Front_Forward_Grip_Factor_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Front_Forward_Grip_Factor_Target, specInfluence.Axle_Front_Forward_Grip_Factor_Target, use) * 100) / 100;
        spec.Axle_Front_Side_Grip_Factor_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Front_Side_Grip_Factor_Target, specInfluence.Axle_Front_Side_Grip_Factor_Target, use) * 100) / 100;
        spec.Axle_Rear_Brakes_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Rear_Brakes_Target, specInfluence.Axle_Rear_Brakes_Target, use) * 100) / 100;
        spec.Axle_Rear_Suspension_Travel_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Rear_Suspension_Travel_Target, specInfluence.Axle_Rear_Suspension_Travel_Target, use) * 100) / 100;
        spec.Axle_Rear_Suspension_Rate_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Rear_Suspension_Rate_Target, specInfluence.Axle_Rear_Suspension_Rate_Target, use) * 100) / 100;
        spec.Axle_Rear_Anti_Roll_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Rear_Anti_Roll_Target, specInfluence.Axle_Rear_Anti_Roll_Target, use) * 100) / 100;
        spec.Axle_Rear_Forward_Grip_Factor_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Rear_Forward_Grip_Factor_Target, specInfluence.Axle_Rear_Forward_Grip_Factor_Target, use) * 100) / 100;
        spec.Axle_Rear_Side_Grip_Factor_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Rear_Side_Grip_Factor_Target, specInfluence.Axle_Rear_Side_Grip_Factor_Target, use) * 100) / 100;
        spec.CarDynamics_Extra_Front_Side_Grip_Target = Mathf.Round(Mathf.Lerp(specStart.CarDynamics_Extra_Front_Side_Grip_Target, specInfluence.CarDynamics_Extra_Front_Side_Grip_Target, use) * 100) / 100;
        spec.CarDynamics_Extra_Side_Grip_Target = Mathf.Round(Mathf.Lerp(specStart.CarDynamics_Extra_Side_Grip_Target, specInfluence.CarDynamics_Extra_Side_Grip_Target, use) * 100) / 100;
        spec.CarDynamics_Extra_Front_Target = Mathf.Round(Mathf.Lerp(specStart.CarDynamics_Extra_Front_Target, specInfluence.CarDynamics_Extra_Front_Target, use) * 100) / 100;
        spec.Drivetrain_Engine_Inertia_Target = Mathf.Round(Mathf.Lerp(specStart.Drivetrain_Engine_Inertia_Target, specInfluence.Drivetrain_Engine_Inertia_Target, use) * 100) / 100;
        spec.Drivetrain_ShiftTime_Target = Mathf.Round(Mathf.Lerp(specStart.Drivetrain_ShiftTime_Target, specInfluence.Drivetrain_ShiftTime_Target, use) * 100) / 100;
        spec.Drivetrain_Multiplier_Target = Mathf.Round(Mathf.Lerp(specStart.Drivetrain_Multiplier_Target, specInfluence.Drivetrain_Multiplier_Target, use) * 100) / 100;
        spec.Drivetrain_Differential_Lock_Target = Mathf.Round(Mathf.Lerp(specStart.Drivetrain_Differential_Lock_Target, specInfluence.Drivetrain_Differential_Lock_Target, use) * 100) / 100;
        spec.Stat_TopSpeed_Target = Mathf.Round(Mathf.Lerp(specStart.Stat_TopSpeed_Target, specInfluence.Stat_TopSpeed_Target, use) * 100) / 100;
        spec.Stat_ZeroToSixty_Target = Mathf.Round(Mathf.Lerp(specStart.Stat_ZeroToSixty_Target, specInfluence.Stat_ZeroToSixty_Target, use) * 100) / 100;
        spec.Stat_Weight_Target = Mathf.Round(Mathf.Lerp(specStart.Stat_Weight_Target, specInfluence.Stat_Weight_Target, use) * 100) / 100;
        spec.Stat_BreakingDistance_Target = Mathf.Round(Mathf.Lerp(specStart.Stat_BreakingDistance_Target, specInfluence.Stat_BreakingDistance_Target, use) * 100) / 100;
        spec.Stat_Grip_Target = Mathf.Round(Mathf.Lerp(specStart.Stat_Grip_Target, specInfluence.Stat_Grip_Target, use) * 100) / 100;
    }

    /// <summary>
    /// Fills AveragedSpec's targets between BaseSpec and the highest tier marked as used. Unlike
    /// AverageSpec, the lower end is always the base, whichever tiers are used.
    /// </summary>
    public void AverageAISpec(float average)
    {

        CarUpgradeSpec specStart = BaseSpec;
        CarUpgradeSpec specInfluence = null;
        // Each later check overwrites the earlier ones, so the highest used tier wins. With ESpec
        // and BSpec both used, specInfluence ends as BSpec.
        if (FSpec.specUsed)
        {
            specInfluence = FSpec;
        }
        if (ESpec.specUsed)
        {
            specInfluence = ESpec;
        }
        if (DSpec.specUsed)
        {
            specInfluence = DSpec;
        }
        if (CSpec.specUsed)
        {
            specInfluence = CSpec;
        }
        if (BSpec.specUsed)
        {
            specInfluence = BSpec;
        }
        if (ASpec.specUsed)
        {
            specInfluence = ASpec;
        }
        // When no tier is marked as used, an error is logged and AveragedSpec keeps its previous
        // targets.
        if(specInfluence == null)
        {
            DDebugger.LogError("FUCK NO SPEC");
            return;
        }
        float use = average;

        // Same two-decimal rounding as AverageSpec. Example: base mass target 1200, chosen tier
        // target 1100 and average 0.25 give 1175.
        AveragedSpec.RigidBody_Mass_Target = Mathf.Round(Mathf.Lerp(specStart.RigidBody_Mass_Target, specInfluence.RigidBody_Mass_Target, use) * 100) / 100;
        // A few of the results are written to the error log as each is computed.
        DDebugger.LogError("AveragedSpec.RigidBody_Mass_Target = " + AveragedSpec.RigidBody_Mass_Target);
        AveragedSpec.Axle_Front_Brakes_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Front_Brakes_Target, specInfluence.Axle_Front_Brakes_Target, use) * 100) / 100;
        AveragedSpec.Axle_Front_Suspension_Travel_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Front_Suspension_Travel_Target, specInfluence.Axle_Front_Suspension_Travel_Target, use) * 100) / 100;
        AveragedSpec.Axle_Front_Suspension_Rate_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Front_Suspension_Rate_Target, specInfluence.Axle_Front_Suspension_Rate_Target, use) * 100) / 100;
        AveragedSpec.Axle_Front_Anti_Roll_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Front_Anti_Roll_Target, specInfluence.Axle_Front_Anti_Roll_Target, use) * 100) / 100;
        AveragedSpec.Axle_Front_Forward_Grip_Factor_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Front_Forward_Grip_Factor_Target, specInfluence.Axle_Front_Forward_Grip_Factor_Target, use) * 100) / 100;
        AveragedSpec.Axle_Front_Side_Grip_Factor_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Front_Side_Grip_Factor_Target, specInfluence.Axle_Front_Side_Grip_Factor_Target, use) * 100) / 100;
        AveragedSpec.Axle_Rear_Brakes_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Rear_Brakes_Target, specInfluence.Axle_Rear_Brakes_Target, use) * 100) / 100;
        AveragedSpec.Axle_Rear_Suspension_Travel_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Rear_Suspension_Travel_Target, specInfluence.Axle_Rear_Suspension_Travel_Target, use) * 100) / 100;
        AveragedSpec.Axle_Rear_Suspension_Rate_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Rear_Suspension_Rate_Target, specInfluence.Axle_Rear_Suspension_Rate_Target, use) * 100) / 100;
        AveragedSpec.Axle_Rear_Anti_Roll_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Rear_Anti_Roll_Target, specInfluence.Axle_Rear_Anti_Roll_Target, use) * 100) / 100;
        AveragedSpec.Axle_Rear_Forward_Grip_Factor_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Rear_Forward_Grip_Factor_Target, specInfluence.Axle_Rear_Forward_Grip_Factor_Target, use) * 100) / 100;
        AveragedSpec.Axle_Rear_Side_Grip_Factor_Target = Mathf.Round(Mathf.Lerp(specStart.Axle_Rear_Side_Grip_Factor_Target, specInfluence.Axle_Rear_Side_Grip_Factor_Target, use) * 100) / 100;
         DDebugger.LogError("Axle_Rear_Side_Grip_Factor_Target = " + AveragedSpec.Axle_Rear_Side_Grip_Factor_Target);
        AveragedSpec.CarDynamics_Extra_Front_Side_Grip_Target = Mathf.Round(Mathf.Lerp(specStart.CarDynamics_Extra_Front_Side_Grip_Target, specInfluence.CarDynamics_Extra_Front_Side_Grip_Target, use) * 100) / 100;
        AveragedSpec.CarDynamics_Extra_Side_Grip_Target = Mathf.Round(Mathf.Lerp(specStart.CarDynamics_Extra_Side_Grip_Target, specInfluence.CarDynamics_Extra_Side_Grip_Target, use) * 100) / 100;
        AveragedSpec.CarDynamics_Extra_Front_Target = Mathf.Round(Mathf.Lerp(specStart.CarDynamics_Extra_Front_Target, specInfluence.CarDynamics_Extra_Front_Target, use) * 100) / 100;
        AveragedSpec.Drivetrain_Engine_Inertia_Target = Mathf.Round(Mathf.Lerp(specStart.Drivetrain_Engine_Inertia_Target, specInfluence.Drivetrain_Engine_Inertia_Target, use) * 100) / 100;
        AveragedSpec.Drivetrain_ShiftTime_Target = Mathf.Round(Mathf.Lerp(specStart.Drivetrain_ShiftTime_Target, specInfluence.Drivetrain_ShiftTime_Target, use) * 100) / 100;
        AveragedSpec.Drivetrain_Multiplier_Target = Mathf.Round(Mathf.Lerp(specStart.Drivetrain_Multiplier_Target, specInfluence.Drivetrain_Multiplier_Target, use) * 100) / 100;
         DDebugger.LogError("Drivetrain_Multiplier_Target = " + AveragedSpec.Drivetrain_Multiplier_Target);
        AveragedSpec.Drivetrain_Differential_Lock_Target = Mathf.Round(Mathf.Lerp(specStart.Drivetrain_Differential_Lock_Target, specInfluence.Drivetrain_Differential_Lock_Target, use) * 100) / 100;
        AveragedSpec.Stat_TopSpeed_Target = Mathf.Round(Mathf.Lerp(specStart.Stat_TopSpeed_Target, specInfluence.Stat_TopSpeed_Target, use) * 100) / 100;
        AveragedSpec.Stat_ZeroToSixty_Target = Mathf.Round(Mathf.Lerp(specStart.Stat_ZeroToSixty_Target, specInfluence.Stat_ZeroToSixty_Target, use) * 100) / 100;
        AveragedSpec.Stat_Weight_Target = Mathf.Round(Mathf.Lerp(specStart.Stat_Weight_Target, specInfluence.Stat_Weight_Target, use) * 100) / 100;
        AveragedSpec.Stat_BreakingDistance_Target = Mathf.Round(Mathf.Lerp(specStart.Stat_BreakingDistance_Target, specInfluence.Stat_BreakingDistance_Target, use) * 100) / 100;
        AveragedSpec.Stat_Grip_Target = Mathf.Round(Mathf.Lerp(specStart.Stat_Grip_Target, specInfluence.Stat_Grip_Target, use) * 100) / 100;

    }

    /// <summary>
    /// Only sets the SpecsLocked flag; none of the methods shown here check it before writing a
    /// spec.
    /// </summary>
    public void LockSpec(CarUpgradeSpec spec)
    {
        spec.SpecsLocked = true;
    }
    public void UnLockSpec(CarUpgradeSpec spec)
    {
        spec.SpecsLocked = false;
    }

    /// <summary>
    /// Computes massTarget minus massCurrent for the given spec and prints it with a counter. It
    /// writes nothing back to the spec.
    /// </summary>
    public void ScaleSpec(CarUpgradeSpec spec)
    {
        float massDif = 0;
        int massCount = 0;
        massDif = spec.massTarget - spec.massCurrent;
        print("MassDif " + massDif);
        massDif /= massCount;
        print("massCount" + massCount);
    }

    /// <summary>
    /// Returns how far one physics value of a tier still is from its target: Target minus Current.
    /// A positive result means the target is higher than the value the upgrades accumulated.
    /// </summary>
    public float FindDif(int specNumber, UpgradeEffects.Effects effect)
    {
        CarUpgradeSpec spec = new CarUpgradeSpec();
        // The indices match those Start assigns: 0 is F and 5 is A. An index outside that range
        // keeps the fresh instance created above, so the result comes from that instance's default
        // values.
        switch (specNumber)
        {
            case 0:
                spec = FSpec;
                break;
            case 1:
                spec = ESpec; 
                break;
            case 2:
                spec = DSpec;
                break;
            case 3:
                spec = CSpec;
                break;
            case 4:
                spec = BSpec;
                break;
            case 5:
                spec = ASpec;
                break;
        }

        // An effect with no case here leaves dif at 0, which reads the same as a value that
        // exactly meets its target.
        float dif = 0;
        switch (effect)
        {
            case UpgradeEffects.Effects.RigidBody_Mass:
                // Example: a mass target of 1150 against an accumulated current of 1180 gives -30,
                // meaning the tier's nodes left the car 30 above its target.
                dif = (spec.RigidBody_Mass_Target - spec.RigidBody_Mass_Current);
                break;
            case UpgradeEffects.Effects.Axle_Front_Brakes:
                dif = (spec.Axle_Front_Brakes_Target - spec.Axle_Front_Brakes_Current);
                break;
            case UpgradeEffects.Effects.Axle_Front_Suspension_Travel:
                dif = (spec.Axle_Front_Suspension_Travel_Target - spec.Axle_Front_Suspension_Travel_Current);
                break;
            case UpgradeEffects.Effects.Axle_Front_Suspension_Rate:
                dif = (spec.Axle_Front_Suspension_Rate_Target - spec.Axle_Front_Suspension_Rate_Current);
                break;
            case UpgradeEffects.Effects.Axle_Front_Anti_Roll:
                dif = (spec.Axle_Front_Anti_Roll_Target - spec.Axle_Front_Anti_Roll_Current);
                break;
            case UpgradeEffects.Effects.Axle_Front_Forward_Grip_Factor:
                dif = (spec.Axle_Front_Forward_Grip_Factor_Target - spec.Axle_Front_Forward_Grip_Factor_Current);
                break;
            case UpgradeEffects.Effects.Axle_Front_Side_Grip_Factor:
                dif = (spec.Axle_Front_Side_Grip_Factor_Target - spec.Axle_Front_Side_Grip_Factor_Current);
                break;
            case UpgradeEffects.Effects.Axle_Rear_Brakes:
                dif = (spec.Axle_Rear_Brakes_Target - spec.Axle_Rear_Brakes_Current);
                break;
            case UpgradeEffects.Effects.Axle_Rear_Suspension_Travel:
                dif = (spec.Axle_Rear_Suspension_Travel_Target - spec.Axle_Rear_Suspension_Travel_Current);
                break;
            case UpgradeEffects.Effects.Axle_Rear_Suspension_Rate:
                dif = (spec.Axle_Rear_Suspension_Rate_Target - spec.Axle_Rear_Suspension_Rate_Current);
                break;
            case UpgradeEffects.Effects.Axle_Rear_Anti_Roll:
                dif = (spec.Axle_Rear_Anti_Roll_Target - spec.Axle_Rear_Anti_Roll_Current);
                break;
            case UpgradeEffects.Effects.Axle_Rear_Forward_Grip_Factor:
                dif = (spec.Axle_Rear_Forward_Grip_Factor_Target - spec.Axle_Rear_Forward_Grip_Factor_Current);
                break;
            case UpgradeEffects.Effects.Axle_Rear_Side_Grip_Factor:
                dif = (spec.Axle_Rear_Side_Grip_Factor_Target - spec.Axle_Rear_Side_Grip_Factor_Current);
                break;
            case UpgradeEffects.Effects.CarDynamics_Extra_Front_Side_Grip:
                dif = (spec.CarDynamics_Extra_Front_Side_Grip_Target - spec.CarDynamics_Extra_Front_Side_Grip_Current);
                break;
            case UpgradeEffects.Effects.CarDynamics_Extra_Side_Grip:
                dif = (spec.CarDynamics_Extra_Side_Grip_Target - spec.CarDynamics_Extra_Side_Grip_Current);
                break;
            case UpgradeEffects.Effects.CarDynamics_Extra_Front:
                dif = (spec.CarDynamics_Extra_Front_Target - spec.CarDynamics_Extra_Front_Current);
                break;
            case UpgradeEffects.Effects.Drivetrain_Engine_Inertia:
                dif = (spec.Drivetrain_Engine_Inertia_Target - spec.Drivetrain_Engine_Inertia_Current);
                break;
            case UpgradeEffects.Effects.Drivetrain_ShiftTime:
                dif = (spec.Drivetrain_ShiftTime_Target - spec.Drivetrain_ShiftTime_Current);
                break;
            case UpgradeEffects.Effects.Drivetrain_Multiplier:
                dif = (spec.Drivetrain_Multiplier_Target - spec.Drivetrain_Multiplier_Current);
                break;
            case UpgradeEffects.Effects.Drivetrain_Differential_Lock:
                dif = (spec.Drivetrain_Differential_Lock_Target - spec.Drivetrain_Differential_Lock_Current);
                break;
        }

        return dif;
    }

    /// <summary>
    /// The stat counterpart of FindDif. It picks a tier by the same 0 to 5 index and returns a
    /// stat's Target minus its Current.
    /// </summary>
    public float FindDifStat(int specNumber, UpgradeStatEffects.StatEffects effect)
    {
        CarUpgradeSpec spec = new CarUpgradeSpec();
        switch (specNumber)
        {
            case 0:
                spec = FSpec;
                break;
            case 1:
                spec = ESpec;
                break;
            case 2:
                spec = DSpec;
                break;
            case 3:
                spec = CSpec;
                break;
            case 4:
                spec = BSpec;
                break;
            case 5:
                spec = ASpec;
                break;
        }

        // A stat with no case here returns 0.
        float dif = 0;
        switch (effect)
        {
            case UpgradeStatEffects.StatEffects.TopSpeed:
                // Example: a top speed target of 120 against an accumulated 112 gives 8, meaning
                // the tier's upgrades fall 8 short of the target.
                dif = (spec.Stat_TopSpeed_Target - spec.Stat_TopSpeed_Current);
                break;
            case UpgradeStatEffects.StatEffects.ZeroToSixty:
                // Example: a ZeroToSixty target of 5.2 against a current of 5.6 gives about -0.4.
                // For this stat, a negative result means the current value is above the target.
                dif = (spec.Stat_ZeroToSixty_Target - spec.Stat_ZeroToSixty_Current);
                break;
            case UpgradeStatEffects.StatEffects.Wieght:
                dif = (spec.Stat_Weight_Target - spec.Stat_Weight_Current);
                break;
            case UpgradeStatEffects.StatEffects.BreakingDistance:
                dif = (spec.Stat_BreakingDistance_Target - spec.Stat_BreakingDistance_Current);
                break;
            case UpgradeStatEffects.StatEffects.Grip:
                dif = (spec.Stat_Grip_Target - spec.Stat_Grip_Current);
                break;        
        }

        return dif;
    }
}
