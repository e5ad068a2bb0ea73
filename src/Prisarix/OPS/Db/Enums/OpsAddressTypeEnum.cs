namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Addressing scheme of a device or of a train it serves.
/// </summary>
public enum OpsAddressTypeEnum
{
    None,
    AA,
    Address,
    Address10Bit,
    AddressAmplifier,
    AddressAndAddressableDevices,
    AddressSensor,
    ByProductionTrain,
    Input,
    Line,
    NotAddress,
    Other,
    Output,
    THRESHOLD,
    UnAddressedDeviceTypes,
    WITHOUT_ADR
}
