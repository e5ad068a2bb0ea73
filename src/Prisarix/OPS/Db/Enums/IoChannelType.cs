namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Kind of the input/output channel a catalogue connection of a field device gives to a controller:
/// which way the signal goes and whether it is an analog measurement.
/// </summary>
public enum IoChannelType
{
    /// <summary>
    /// The connection is no input/output channel.
    /// </summary>
    None,

    /// <summary>
    /// Input of the controller: the signal comes from the field device.
    /// </summary>
    Input,

    /// <summary>
    /// Output of the controller: the signal goes to the field device.
    /// </summary>
    Output,

    /// <summary>
    /// Analog input: a measured value over its whole range.
    /// </summary>
    ANALOG
}
