namespace Prisarix.OPS.Impl.Devices.DevicesData;

/// <summary>
/// Places of the notifier properties in the property grid: the grid lists the properties in the order of
/// these numbers, which follow the order the notifier declares them in.
/// </summary>
internal static class ScsTypesPropertyDescOrder
{
    public const int OpsNotifierSystemType = 300;

    public const int LightingDeviceControlCh_NotifiersCount = 310;

    public const int ControlDeviceState_Power = 320;

    public const int Lighting_SoundSum = 330;

    public const int Lighting_SoundMax = 340;

    public const int Lighting_Sound3m = 350;

    public const int Lighting_LSegmentLength = 360;

    public const int Lighting_SoundL = 370;

    public const int Lighting_UValues = 380;

    public const int Lighting_SoundLossU = 390;

    public const int Lighting_SoundLevel = 400;

    public const int OpsNotifierBaseDbId = 410;

    public const int Notifier_IsUserSupportingVector = 420;

    public const int OpsBaseDeviceBatteryDbId = 430;

    public const int OpsDeviceBatteryCount = 440;
}
