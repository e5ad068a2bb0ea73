using Prisarix.CAE.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.Enums
{
    [Enum]
    public enum OpsBatteryConnectType
    {
        [EnumValue(ObjectLibOpsLocalizationDictionary.NotSpecified)]
        NotSpecified  = 0,
        
        [EnumValue(ObjectLibOpsLocalizationDictionary.Parallel)]
        Parallel      = 1,
        
        [EnumValue(ObjectLibOpsLocalizationDictionary.Serial)]
        Serial        = 2, 
        
        [EnumValue(ObjectLibOpsLocalizationDictionary.BatteryConnectCombination)]
        Combination   = 3
    }

    /// <summary>
    /// The labels come from this attribute's value and key pairs, so a new member needs its own
    /// pair here.
    /// </summary>
    [Enum(OpsBoxCableRoutingEnum.WITHOUT_RETURN, ObjectLibOpsLocalizationDictionary.WithoutReturn
        , OpsBoxCableRoutingEnum.SAME_CABLE_RETURN, ObjectLibOpsLocalizationDictionary.SameCableReturn
        , OpsBoxCableRoutingEnum.DIFFERENT_CABLE_RETURN, ObjectLibOpsLocalizationDictionary.DifferentCableReturn
        , OpsBoxCableRoutingEnum.RETURN_CABLE, ObjectLibOpsLocalizationDictionary.ReturnCable
        )]
    public enum OpsBoxCableRoutingEnum
    {
        // Контакты контроллера подключаются тупиком (не возвращается в шкаф)
        WITHOUT_RETURN = 0,
        // Контакты контроллера соединяются (возвращются в шкаф) с помощью одного кабеля, который идёт от контроллера
        SAME_CABLE_RETURN = 1,
        // Контакты контроллера соединяются (возвращются в шкаф) с помощью одного кабеля, который не идёт от контроллера
        DIFFERENT_CABLE_RETURN = 2,
        // Возврат в шкаф контроллера осуществить возвратом кабеля
        RETURN_CABLE = 3,

        // The same four routings under the names the callers use. A dead end has no return path.
        None = WITHOUT_RETURN,
        ExternalOrDirect = WITHOUT_RETURN,
        // Both sides of the group filled: the return is worked out in the cable that comes from the
        // controller, and the boxes return one by one.
        Calculated = SAME_CABLE_RETURN,
        // The return goes in a cable of its own, not the controller's: the next group is taken as
        // it comes and the ring closes with a single return segment.
        MixSerial = DIFFERENT_CABLE_RETURN,
        NotUnited = DIFFERENT_CABLE_RETURN,
        // The cable itself goes back: the group carries only the return line.
        ReturnCable = RETURN_CABLE,
        ReturnOnly = RETURN_CABLE,
        OnlyReturn = RETURN_CABLE,
        ToTransball = RETURN_CABLE
    }

    [Enum(OpsCommutationDeviceTypeEnum.BRANCH, ObjectLibOpsLocalizationDictionary.ShelveSplitter
    , OpsCommutationDeviceTypeEnum.TRAIN_SPLITTER, ObjectLibOpsLocalizationDictionary.TrainSplitter)]
    public enum OpsCommutationDeviceTypeEnum
    {
        // Разветвитель шкафа
        BRANCH = 1,
        // Разветвитель шлейфа
        TRAIN_SPLITTER = 2,
        // Network switch; the default type of a new commutation device
        Switch = 3
    }

    [Enum(OpsDeviceSelectionTypeEnum.PLAN, ObjectLibOpsLocalizationDictionary.PlanSelection,OpsDeviceSelectionTypeEnum.LIST,ObjectLibOpsLocalizationDictionary.ListSelection)]
    public enum OpsDeviceSelectionTypeEnum
    {
        PLAN = 0,
        LIST = 1,

        // Choosing from the list of the sockets the parent bus serves.
        BusSelection = LIST
    }

    [Enum(OpsFpsInstPlace.ROOM, CaeProjectLocalizationDictionary.Plate
    , OpsFpsInstPlace.CEIL, CaeProjectLocalizationDictionary.Ceil
    , OpsFpsInstPlace.FLOOR, CaeProjectLocalizationDictionary.Floor)]
    public enum OpsFpsInstPlace
    {
        ROOM = 0,
        CEIL = 1,
        FLOOR = 2,

        // The same three places under the names the callers use: the room volume, the space above
        // the false ceiling and the space under the raised floor.
        Room = ROOM,
        RoomVolume = ROOM,
        Wall = ROOM,
        OnFloor = ROOM,
        Ceil = CEIL,
        CeilVolume = CEIL,
        Ceiling = CEIL,
        AboveCeiling = CEIL,
        OnFakeCeil = CEIL,
        Floor = FLOOR,
        FloorVolume = FLOOR,
        UnderFloor = FLOOR,
        OnFakeFloor = FLOOR
    }
    
    [Enum(OpsHubOutTopology.Star, ObjectLibOpsLocalizationDictionary.OpsHubOutTopologyStar
    , OpsHubOutTopology.TrainWithReturnInSingleCable, ObjectLibOpsLocalizationDictionary.OpsHubOutTopologyTrainWithReturnInSingleCable
    , OpsHubOutTopology.TrainWithReturnInOwnCable, ObjectLibOpsLocalizationDictionary.OpsHubOutTopologyTrainWithReturnInOwnCable)]
    public enum OpsHubOutTopology
    {
        /// <summary>
        /// Values are implicit 0, 1 and 2, so reordering members changes stored values.
        /// </summary>
        Star, TrainWithReturnInSingleCable, TrainWithReturnInOwnCable,

        // The same three topologies under the names the callers use: every output on its own line,
        // a chain of nodes whose return stays in the one cable (a ring), and a chain whose return
        // runs in its own pair (two wires, shown as return contacts).
        AllOut = Star,
        Nodes = TrainWithReturnInSingleCable,
        СonsistentConnection = TrainWithReturnInSingleCable,
        Ring = TrainWithReturnInSingleCable,
        TwoWire = TrainWithReturnInOwnCable,
        Indirect = TrainWithReturnInOwnCable,
    }
}
