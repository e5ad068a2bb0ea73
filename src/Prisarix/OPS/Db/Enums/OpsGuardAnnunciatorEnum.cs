/*
 * Enumerates guard detector kinds with no explicit values, so each member's number is its
 * position, running from AlarmHand at 0 to the last member at 33.
 */
namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Kind of security detector.
/// </summary>
public enum OpsGuardAnnunciatorEnum
{
    /// <summary>
    /// Being first, this member is what default(OpsGuardAnnunciatorEnum) and any unassigned field
    /// of this type hold, so an unset value reads as AlarmHand.
    /// </summary>
    AlarmHand,
    BS,
    BsLinear,
    BsPol,
    BsSurface,
    BsVolume,
    CombinedSensor,
    Electrocontact,
    Incline,
    Magnet,
    Ohmic,
    OPLinearSensor,
    OPSuperficialSensor,
    OptoelectronicActiveTwoBlockComplex,
    OPVolumeSensor,
    Piezoelectric,
    PvlSubsection,
    RadioReceiverHarmon,
    RadioReceiverPerimetriyBase,
    RadioReceiverPerimetriyPlus,
    RadioReceiverSadko,
    RadioReceiverTwoBlock,
    SensorClockPossum,
    SensorGuardalizing,
    SensorMagnetoMechanicalContact,
    SensorMagnetoMechanicalContactPiston,
    SensorMagnetoMechanicalPiston,
    SensorMagnetoMechanicalPistonFinger,
    SensorPR1,
    SensorVibration,
    Sound,
    VibrationAlarmSensorRoller,
    VibrationAlarmSensorSynthetic,
    Сapacitive
}
