/*
 * Declares the room contour type for rooms built from SPDS data. It adds no behavior to
 * RoomContour and only sets its own type registration, version and property page category order.
 * The UgoType attribute reads Version from this class, so it registers version 5, hidden from the
 * UGO editor but shown on the property page.
 */
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Localization;
using Prisarix.Platform;
using Prisarix.Reflection;

namespace Prisarix.CAE.RoomsAndFloors
{
    /// <summary>Помещение, созданное на основе данных СПДС.</summary>
    [UgoType(121, Text = CaeProjectLocalizationDictionary.КонтурПомещения, Version = Version, IsVisibleInUgoEditor = false, IsShowInPropPage = true)]
    [CategoryOrders(PlatformLocalizationDictionary.Графика, 1,
        PlatformLocalizationDictionary.Общие, 2,
        CaeProjectLocalizationDictionary.ЗвуковыеХарактеристики, 3,
        CaeProjectLocalizationDictionary.EnvironmentCharacteristics, 4,
        CadToolwareLocalizationDictionary.Примечания, 5,
        CaeProjectLocalizationDictionary.РабочееМесто, 6,
        CadToolwareLocalizationDictionary.ПриборнаяОснастка, 7)]
    public sealed class SpdsRoomContour : RoomContour
    {
        /// <summary>Версия Помещения СПДС.</summary>
        public new const int Version = 5;

        /// <summary>
        /// Passes the net straight to RoomContour, which supplies all contour behavior.
        /// </summary>
        public SpdsRoomContour(IAcadNet net)
            : base(net)
        {
        }
    }
}
