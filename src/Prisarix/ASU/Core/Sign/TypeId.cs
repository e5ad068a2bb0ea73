namespace Prisarix.ASU.Core.Sign;

/// <summary>
/// The symbol types of the ASU switching devices on the plans. Each is the base number of switching devices
/// (<c>DeviceSigns.Switching</c>, 7120) plus the value of the device's switching kind, so a device's symbol type and its
/// symbol agree.
/// </summary>
public enum TypeId
{
    /// <summary>A temperature switch.</summary>
    AsuTemperatureSwitch = 7120,

    /// <summary>A pressure switch.</summary>
    AsuPressureSwitch = 7121,

    /// <summary>A differential pressure switch.</summary>
    AsuDifferentialPressureSwitch = 7122,

    /// <summary>A flow switch.</summary>
    AsuFlowSwitch = 7123,

    /// <summary>A level switch.</summary>
    AsuLevelSwitch = 7124,

    /// <summary>An intermediate relay.</summary>
    AsuIntermediateRelay = 7125,

    /// <summary>A time relay.</summary>
    AsuTimeRelay = 7126,

    /// <summary>A contactor.</summary>
    AsuContactor = 7127,

    /// <summary>Another switching device.</summary>
    AsuOtherSwitching = 7128,
}
