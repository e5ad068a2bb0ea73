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
        RETURN_CABLE = 3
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
        LIST = 1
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
    }
}
