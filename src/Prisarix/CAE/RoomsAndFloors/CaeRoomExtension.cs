/*
 * Attaches environment data to room contours in the listed application types. It holds a single
 * room category property, which the property page, note table and room explication read through
 * its attributes. It also supplies a tooltip and an empty marker item. GetTooltip and
 * GetTooltipString return the same text, built from the current EnvRoomCategory value.
 */
namespace Prisarix.CAE.RoomsAndFloors
{
    using Prisarix.Acad;
    using Prisarix.Acad.Module;
    using Prisarix.CAE.Db;
    using Prisarix.CAE.Localization;
    using Prisarix.CAE.RoomsAndFloors.Environment;
    using Prisarix.Platform.EnumUtils;
    using Prisarix.Platform.Localization;
    using Prisarix.Reflection;
    using Prisarix.Studio;
    using Prisarix.Studio.DocCore;
using Prisarix.Kit.Reflection;

    [ObjectExtension(
          typeof(RoomContour),
		  ApplicationTypeEnum.AcadFloor,
		  ApplicationTypeEnum.Bioprotect,
          ApplicationTypeEnum.Firesafety,
          ApplicationTypeEnum.HydroGassDynamic,
          ApplicationTypeEnum.ElectricalLoads)]
    [NoteTable(Text = PlatformLocalizationDictionary.КонтурПомещения)]
    [UgoType(115, Version = CaeRoomExtension.Version, Text = PlatformLocalizationDictionary.КонтурПомещения)]
    public sealed class CaeRoomExtension : AcadData, ITooltipProvider
    {
        /// <summary>
        /// Passed to the UgoType attribute above as the stored data version of this type.
        /// </summary>
        public const int Version = 3;

        public CaeRoomExtension(
            IAcadNet net)
            : base(net)
        { }

        [PropertyOrder(120)]
        [UgoProperty]
        [Property(Text = CaeProjectLocalizationDictionary.CategoryRoomSP1213130, Category = CaeProjectLocalizationDictionary.EnvironmentCharacteristics)]
        [RoomExplField(Text = CaeProjectLocalizationDictionary.CategoryRoomSP1213130)]
        [EnableDocEnumDisplayName]
        public EnvRoomCategoryEnum EnvRoomCategory
        { get; set; }

        protected override string GetTooltipString()
        {
            // The localized format string gets one argument: the display string of the current
            // enum value, which EnumManager looks up using the property's runtime enum type.
            return string.Format(
				LocalizationManagerExtension.GetLocalizedString<CaeProjectLocalizationDictionary>(CaeProjectLocalizationDictionary.CategoryRoomSP1213130__0_),
                EnumManager.GetStringValue(EnvRoomCategory.GetType(), EnvRoomCategory));
        }

        #region ITooltipProvider Members

        public string GetTooltip()
        {
            return GetTooltipString();
        }
        #endregion

        #region Overrides of AcadObject

        public override MarkersItemObject MarkersItem
        {
            get
            {
                // A new empty MarkersItemObject is built on each read, so this object adds no
                // marker items.
                return new MarkersItemObject();
            }
        }

        #endregion
    }
}
