namespace Prisarix.OPS.Impl.Devices.DevicesData;

/// <summary>
/// Устройство, обладающее маской слот/соединений
/// </summary>
public interface IOpsSlotSocketMarkableDevice
{
    /// <summary>
    /// Маска слот/соединений
    /// </summary>
    string SlotSocketsMask { get; set; }
}
