using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.ObjectLib.SCS.Db.Localization;

namespace Prisarix.ObjectLib.SCS.Enums
{
    /// <summary>
    /// Алгоритм автоматического размещения ящиков на сетчатых планах.
    /// </summary>
    [Enum(Wp_Room_Alg, WireCommonLocalizationDictionary.EvenlyDistributingAlgorithm,
        Wp_Floor_Alg, ObjectLibScsLocalizationDictionary.RectangleDistributingAlgorithm)]
    public enum NumWpAlgorithms
    {
        /// <summary>
        /// Размещение равномерно.
        /// </summary>
        Wp_Room_Alg = 1,

        /// <summary>
        /// Размещение прямоугольниками.
        /// </summary>
        Wp_Floor_Alg = 2,

        // Members the callers name beyond the ones above.
        ByCoordinatesAndView = 3,
        ByFloors = Wp_Floor_Alg,
        /// <summary>
        /// Numbering on the floor (the UGO list writes the work place's ordinal number on its floor),
        /// the same algorithm the marker names ПоНомеруРМВСоответствииСАлгоритмомНумерацииРаботныхМест.
        /// </summary>
        NewTraceWiring = Wp_Floor_Alg,

        /// <summary>
        /// Numbering in the room (the UGO list writes the room and the ordinal number in it), the
        /// same algorithm the marker names ПоНомеруПомещенияИПорядковомуНомеруРабочегоМеста.
        /// </summary>
        Old = Wp_Room_Alg,

        /// <summary>
        /// Marking: room number, then the work place's ordinal number in its room.
        /// </summary>
        ПоНомеруПомещенияИПорядковомуНомеруРабочегоМеста = Wp_Room_Alg,

        /// <summary>
        /// Marking: the work place number the work place numbering gave it across the floor.
        /// </summary>
        ПоНомеруРМВСоответствииСАлгоритмомНумерацииРаботныхМест = Wp_Floor_Alg,
    }
}
