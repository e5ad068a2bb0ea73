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
        NewTraceWiring = 5,
        Old = 6,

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
