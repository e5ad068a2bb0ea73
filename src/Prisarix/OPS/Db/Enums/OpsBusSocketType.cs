namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Role of a socket in the power train of a device (feeder, consumer section, switch and so on).
/// </summary>
public enum OpsBusSocketType
{
    None,
    AutomaticTransferSwitch,
    CircuitBreaker,
    ConsumerSection,
    ConsumerSwitch,
    Fider,
    Other,
    ReverseAutomaticTransferDevice,
    SwitcherSection,
    SwitcherSwitch
}
