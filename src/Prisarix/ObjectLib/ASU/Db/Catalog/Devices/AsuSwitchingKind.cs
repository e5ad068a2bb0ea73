namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

/// <summary>
/// What a switching device of the catalog is; the symbol of the device follows from it.
/// </summary>
public enum AsuSwitchingKind
{
    /// <summary>A temperature switch.</summary>
    TemperatureSwitch = 0,
    /// <summary>A pressure switch.</summary>
    PressureSwitch = 1,
    /// <summary>A differential pressure switch.</summary>
    DifferentialPressureSwitch = 2,
    /// <summary>A flow switch.</summary>
    FlowSwitch = 3,
    /// <summary>A level switch.</summary>
    LevelSwitch = 4,
    /// <summary>An intermediate relay.</summary>
    IntermediateRelay = 5,
    /// <summary>An impulse relay.</summary>
    ImpulseRelay = 6,
    /// <summary>A contactor.</summary>
    Contactor = 7,
    /// <summary>A switch.</summary>
    Switch = 8,
    /// <summary>Switching by temperature.</summary>
    Temperature = 9,
    /// <summary>Switching by pressure.</summary>
    Pressure = 10,
    /// <summary>Switching by a pressure difference.</summary>
    PressureDifference = 11,
    /// <summary>Switching by flow.</summary>
    Flow = 12,
    /// <summary>Switching by level.</summary>
    Level = 13,
    /// <summary>A single switching device of no group of its own: the location tree gives its folder no title.</summary>
    Единица = 14,
}
