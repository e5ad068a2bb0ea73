using System;

namespace Prisarix.OPS.Attributes;

/// <summary>
/// How the device creator registers a device class. The first four values are the creation modes the
/// creator checks (implementation type lookup, drawing object, complex element, object placed from its
/// UGO); every other value names a kind of device and carries its own bit together with the modes that
/// kind is created in, so the values combine and a class registered for a kind is found in each mode
/// the kind includes.
/// </summary>
[Flags]
public enum DeviceCreateType
{
    /// <summary>
    /// The class is the implementation type returned for the interface.
    /// </summary>
    ImplType = 1,

    /// <summary>
    /// The class is created as a drawing (data) object.
    /// </summary>
    CreateDo = 2,

    /// <summary>
    /// The class is created as a complex from objects already drawn.
    /// </summary>
    CreateComplexElement = 4,

    /// <summary>
    /// The class is created as an object placed from its UGO data.
    /// </summary>
    CreateObject = 8,

    /// <summary>
    /// Every creation mode.
    /// </summary>
    All = ImplType | CreateDo | CreateComplexElement | CreateObject,

    /// <summary>
    /// Placed on the plan from its UGO and drawn as a data object.
    /// </summary>
    Bus = 16 | ImplType | CreateDo | CreateObject,

    /// <summary>
    /// Placed on the plan from its UGO and drawn as a data object.
    /// </summary>
    IsBus = 32 | ImplType | CreateDo | CreateObject,

    /// <summary>
    /// Placed on the plan from its UGO and drawn as a data object.
    /// </summary>
    OnFloorObjectDevice = 64 | ImplType | CreateDo | CreateObject,

    /// <summary>
    /// Placed on the plan from its UGO and drawn as a data object.
    /// </summary>
    Device = 128 | ImplType | CreateDo | CreateObject,

    /// <summary>
    /// Placed on the plan from its UGO and drawn as a data object.
    /// </summary>
    Notifier = 256 | ImplType | CreateDo | CreateObject,

    /// <summary>
    /// Placed on the plan from its UGO and drawn as a data object.
    /// </summary>
    OpsBox = 512 | ImplType | CreateDo | CreateObject,

    /// <summary>
    /// Placed on the plan from its UGO and drawn as a data object.
    /// </summary>
    UgoDevice = 1024 | ImplType | CreateDo | CreateObject,

    /// <summary>
    /// Placed on the plan from its UGO and drawn as a data object.
    /// </summary>
    ByUser = 2048 | ImplType | CreateDo | CreateObject,

    /// <summary>
    /// Placed on the plan from its UGO and drawn as a data object.
    /// </summary>
    СamerasAccessories = 4096 | ImplType | CreateDo | CreateObject,

    /// <summary>
    /// Placed on the plan from its UGO and drawn as a data object.
    /// </summary>
    Executive = 8192 | ImplType | CreateDo | CreateObject,

    /// <summary>
    /// Placed on the plan from its UGO and drawn as a data object.
    /// </summary>
    Control = 16384 | ImplType | CreateDo | CreateObject,

    /// <summary>
    /// Placed on the plan from its UGO and drawn as a data object.
    /// </summary>
    CaeFactory = 32768 | ImplType | CreateDo | CreateObject,

    /// <summary>
    /// Placed on the plan from its UGO and drawn as a data object.
    /// </summary>
    OwnerDocAndOwnerPlaneAndEngProject = 65536 | ImplType | CreateDo | CreateObject,

    /// <summary>
    /// Placed on the plan from its UGO and drawn as a data object.
    /// </summary>
    SingleElectricalObject = 131072 | ImplType | CreateDo | CreateObject,

    /// <summary>
    /// Drawn as a data object by the device that owns it.
    /// </summary>
    Single = 262144 | ImplType | CreateDo,

    /// <summary>
    /// Drawn as a data object by the device that owns it.
    /// </summary>
    Create = 524288 | ImplType | CreateDo,

    /// <summary>
    /// Drawn as a data object by the device that owns it.
    /// </summary>
    VisualObjectContainer = 1048576 | ImplType | CreateDo,

    /// <summary>
    /// Drawn as a data object by the device that owns it.
    /// </summary>
    SlotSocket = 2097152 | ImplType | CreateDo,

    /// <summary>
    /// Drawn as a data object by the device that owns it.
    /// </summary>
    ReceiverPressureSensor = 4194304 | ImplType | CreateDo,

    /// <summary>
    /// Drawn as a data object by the device that owns it.
    /// </summary>
    Schema = 8388608 | ImplType | CreateDo,

    /// <summary>
    /// Assembled as a complex from objects already drawn.
    /// </summary>
    RadioTwoBlockComplex = 16777216 | ImplType | CreateComplexElement,

    /// <summary>
    /// Assembled as a complex from objects already drawn.
    /// </summary>
    Initiator = 33554432 | ImplType | CreateComplexElement,

    /// <summary>
    /// Assembled as a complex from objects already drawn.
    /// </summary>
    Plan = 67108864 | ImplType | CreateComplexElement
}
