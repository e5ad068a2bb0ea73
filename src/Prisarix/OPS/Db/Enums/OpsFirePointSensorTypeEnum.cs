namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Kind of point fire detector or manual call point.
/// </summary>
public enum OpsFirePointSensorTypeEnum
{
    Aspiration,
    AvalancheSensor,
    ComboDevice,
    DistanceStartButton,
    FiGasSensorInfraRedSensor,
    Fire,
    FiShortCircuitSensor,
    FlameSensor,
    GasSensor,
    HandActivationStart,
    HandActivationStop,
    Handpoint,
    HandStartPoint,
    HeatPoint,
    HensHeatInfraRedSensor,
    HensHeatSensor,
    HybridMultiSensor,
    HybridSensor,
    MultiCriteria,
    Point,
    RemoteStart,
    SD,
    Smoke,
    SmokePoint,
    SmokeSensor,
    spGas,
    Thermal,
    ThermalSensor,
    W24_19m,
    ПЦН,

    // The manual fire call point under the other names its callers give it: one value, so that
    // the device, the zone checks and the reports all take a call point for what it is.
    ManualButton = Handpoint,
    ManualFireAlarm = Handpoint,
    ManualFirePointSensor = Handpoint,
    ManualPushButton = Handpoint,
    HandSensor = Handpoint,
    Кнопка = Handpoint,

    // The remote start device under the name its property visibility reads: the remote start devices report selects
    // RemoteStart, so both take one device for what it is.
    RemoteStartDevice = RemoteStart
}
