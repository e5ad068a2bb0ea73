using System;

namespace Prisarix.OPS.Attributes
{
    /// <summary>
    /// The ways the model device creator may make the class of a device interface: as a drawing
    /// object, as a complex element of sub-objects, as an object from its symbol, and by handing
    /// out the class itself. A class enters the creator's map of each way its value holds.
    /// </summary>
    /// <remarks>
    /// The descriptive names the device classes use (the kind of device or of its placing) allow
    /// every way; <see cref="CreateDo"/>, <see cref="CreateComplexElement"/>,
    /// <see cref="CreateObject"/> and <see cref="ImplType"/> name single ways.
    /// </remarks>
    [Flags]
    public enum DeviceCreateType
    {
        None = 0,

        /// <summary>
        /// Made as a drawing object.
        /// </summary>
        CreateDo = 1,

        /// <summary>
        /// Made as a complex element of sub-objects.
        /// </summary>
        CreateComplexElement = 2,

        /// <summary>
        /// Made as an object from its symbol.
        /// </summary>
        CreateObject = 4,

        /// <summary>
        /// The class is handed out to be made by the caller.
        /// </summary>
        ImplType = 8,

        All = CreateDo | CreateComplexElement | CreateObject | ImplType,

        Bus = All,
        ByUser = All,
        CaeFactory = All,
        Control = All,
        Create = All,
        Device = All,
        Executive = All,
        Initiator = All,
        IsBus = All,
        Notifier = All,
        OnFloorObjectDevice = All,
        OpsBox = All,
        OwnerDocAndOwnerPlaneAndEngProject = All,
        Plan = All,
        RadioTwoBlockComplex = All,
        ReceiverPressureSensor = All,
        Schema = All,
        Single = All,
        SingleElectricalObject = All,
        SlotSocket = All,
        UgoDevice = All,
        VisualObjectContainer = All,
        СamerasAccessories = All
    }
}
