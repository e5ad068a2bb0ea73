namespace Prisarix.OPS
{
    /// <summary>
    /// UGO type codes of the security alarm two-block devices under the names their classes use;
    /// the values are the device type identifiers of <see cref="OpsDevices"/>.
    /// </summary>
    public static class VisNet
    {
        /// <summary>Optoelectronic active two-block detector, sender block.</summary>
        public const int OPS_DEV_OC_ACT_1 = (int)OpsDevices.OptoelectronicActiveTwoBlockSender;

        /// <summary>Optoelectronic active two-block detector, receiver block.</summary>
        public const int OPS_DEV_OC_ACT_2 = (int)OpsDevices.OptoelectronicActiveTwoBlockReceiver;

        /// <summary>Radio two-block detector, sender block.</summary>
        public const int OPS_DEV_RTBUS_0 = (int)OpsDevices.RadioTwoBlockSender;

        /// <summary>Radio two-block detector, receiver block.</summary>
        public const int OPS_DEV_RTBUS_1 = (int)OpsDevices.RadioTwoBlockReceiver;

        /// <summary>Radio two-block detector as one complex of both blocks.</summary>
        public const int OPS_DEV_RTBUS = (int)OpsDevices.OpsRadioTwoBlockComplex;
    }

    /// <summary>
    /// UGO type codes of the video surveillance parts and the virtual notifier (see <see cref="OpsDevices"/>).
    /// </summary>
    public static class UgoTypeCode
    {
        public const int OpsObjectiveLens = (int)OpsDevices.ObjectiveLens;
        public const int OpsCameraAccessories = (int)OpsDevices.CameraAccessories;
        public const int OpsVirtualNotifier = (int)OpsDevices.VirtualNotifier;
    }

    /// <summary>
    /// UGO type code of the security camera (see <see cref="OpsDevices"/>).
    /// </summary>
    public static class OpsUgoTypes
    {
        public const int OpsSecurityCamera = (int)OpsDevices.SecurityCamera;
    }

    /// <summary>
    /// UGO type code of the notifier's data object (see <see cref="OpsDevices"/>).
    /// </summary>
    public static class OpsTypes
    {
        public const int OpsNotifier = (int)OpsDevices.NotifierData;
    }

    /// <summary>
    /// UGO type codes of the drawing database objects of the fire alarm (see <see cref="OpsDevices"/>).
    /// </summary>
    public enum AcadUgoDatabaseTypes
    {
        OpsExecutiveDevice = OpsDevices.ExecutiveDevice,
    }

    /// <summary>
    /// UGO type codes of the alarm devices drawn as views (see <see cref="OpsDevices"/>).
    /// </summary>
    public enum StaticViewEnum : short
    {
        GuardAnnunciator = OpsDevices.GuardAnnunciator,
    }

    /// <summary>
    /// UGO type codes of the alarm devices drawn as shells (panels).
    /// </summary>
    public enum StaticShellEnum : short
    {
        /// <summary>
        /// Sound amplifier; <see cref="OpsDevices"/> has no entry for it, so it takes the first code
        /// after the ones listed there (5001-5075).
        /// </summary>
        SoundAmplifier = 5076,
    }

    /// <summary>
    /// UGO type codes of the power supply devices (see <see cref="OpsDevices"/>).
    /// </summary>
    public enum OpsDeviceType
    {
        OpsReservePowerSupply = OpsDevices.ReservePowerSupply,
    }
}
