/*
 * Declares two sealed RoomContour subclasses with no members of their own. They differ in their
 * UgoType id, 122 and 123, and IfcRoomContour also implements IIfcRoomContour. Both are version 5,
 * hidden in the UGO editor but shown on the property page, and share one property category order.
 */
namespace Prisarix.CAE.RoomsAndFloors
{
    using Prisarix.Acad;
    using Prisarix.Acad.Localization;
    using Prisarix.CAE.Localization;
    using Prisarix.Reflection;

    [UgoType(122, Version = IfcRoomContour.Version, Text = CaeProjectLocalizationDictionary.КонтурПомещения, IsVisibleInUgoEditor = false, IsShowInPropPage = true)]
    [CategoryOrders(
        PlatformLocalizationDictionary.Срокислужбы, 1,
        PlatformLocalizationDictionary.Идентификаторы, 2,
        CaeProjectLocalizationDictionary.ЗвуковыеХарактеристики, 3,
        CaeProjectLocalizationDictionary.EnvironmentCharacteristics, 4,
        CadToolwareLocalizationDictionary.Прочее, 5,
        CaeProjectLocalizationDictionary.РабочееМесто, 6,
        CadToolwareLocalizationDictionary.ДеревоПроекта, 7)]
    public sealed class IfcRoomContour : RoomContour, IIfcRoomContour
    {
        /// <summary>
        /// Read by the UgoType attribute above as this type's data version.
        /// </summary>
        public const int Version = 5;

        #region  Constructors - Public

        public IfcRoomContour(IAcadNet net)
            : base(net)
        { }

        #endregion
    }

    [UgoType(123, Version = RevitRoomContour.Version, Text = CaeProjectLocalizationDictionary.КонтурПомещения, IsVisibleInUgoEditor = false, IsShowInPropPage = true)]
    [CategoryOrders(
        PlatformLocalizationDictionary.Срокислужбы, 1,
        PlatformLocalizationDictionary.Идентификаторы, 2,
        CaeProjectLocalizationDictionary.ЗвуковыеХарактеристики, 3,
        CaeProjectLocalizationDictionary.EnvironmentCharacteristics, 4,
        CadToolwareLocalizationDictionary.Прочее, 5,
        CaeProjectLocalizationDictionary.РабочееМесто, 6,
        CadToolwareLocalizationDictionary.ДеревоПроекта, 7)]
    public sealed class RevitRoomContour : RoomContour
    {
        /// <summary>
        /// Independent of IfcRoomContour.Version; each attribute reads its own class's constant.
        /// </summary>
        public const int Version = 5;

        #region  Constructors - Public

        public RevitRoomContour(IAcadNet net)
            : base(net)
        { }

        #endregion
    }
}
