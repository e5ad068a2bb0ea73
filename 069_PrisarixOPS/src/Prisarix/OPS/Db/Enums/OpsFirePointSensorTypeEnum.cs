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
    HandSensor,
    HandStartPoint,
    HeatPoint,
    HensHeatInfraRedSensor,
    HensHeatSensor,
    HybridMultiSensor,
    HybridSensor,
    ManualButton,
    ManualFireAlarm,
    ManualFirePointSensor,
    ManualPushButton,
    MultiCriteria,
    Point,
    RemoteStart,
    RemoteStartDevice,
    SD,
    Smoke,
    SmokePoint,
    SmokeSensor,
    spGas,
    Thermal,
    ThermalSensor,
    W24_19m,
    Кнопка,
    ПЦН
}
