namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// How devices are connected to a slot socket (cable, radio and so on).
/// </summary>
public enum OpsSlotSocketConnectionType
{
    Cable,
    KS,
    Line,
    Radial,
    Radio,
    Star,
    СоСтолбом,

    // A radio connection under the other name the slot socket gives it: one value, so that the socket asks for no cable
    // where the route builder, the cable report and the schema take the connection for radio.
    Wireless = Radio
}
