/*
 * Extends a room contour with workplace sizing data: the area allotted to each workplace and the
 * workplace count derived from the room area. The count is shown in the tooltip. A separate
 * converter copies the per-workplace area from a ScsRoomContour onto this extension.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.CAE.Db;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Data;
using Prisarix.Et;
using Prisarix.Extensions;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Kit.Reflection;


namespace Prisarix.ObjectLib.SCS.ScsContours
{
    [OldNoteType("ScsRoomContour")]
    [NoteTable(Text = CaeProjectLocalizationDictionary.ТаблицаПоэтажногоПланаПомещений)]
    [ObjectExtension(typeof(RoomContour), ApplicationTypeEnum.SCS)]
    [UgoType((int) ScsDevices.ScsRoomExtensions, Text = ObjectLibScsLocalizationDictionary.ОбозначениеРасширенияПомещенияДляРабМест, Version = 3)]
    public sealed class ScsRoomExtension : AcadData, ITooltipProvider
    {
        /// <summary>
        /// The starting area per workplace. The setter rejects values below SquarePerWpMin.
        /// </summary>
        public const double SquarePerWpDefault = 4.5;
        public const double SquarePerWpMin = 1;
        private double _squarePerWp = SquarePerWpDefault;


        public ScsRoomExtension(IAcadNet net) : base(net)
        {
        }

        
        [NoteField(Text = CaeProjectLocalizationDictionary.Помещение)]
        public RoomContour Contour => ParentObject as RoomContour;


        [PropertyOrder(600)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.Кв_мНаРабочееМесто,
            Description = WireCommonLocalizationDictionary.КвадНаЧтоРассчитаноРабочееМесто, Category = WireCommonLocalizationDictionary.КатегорияРабочиеМеста)]
        public double SquarePerWp
        {
            get => _squarePerWp;
            set
            {
                // Values below 1 are ignored and the previous value stays. For example, assigning
                // 0.5 after the default leaves 4.5.
                if (value < SquarePerWpMin)
                    return;
                _squarePerWp = value;
            }
        }

        public double CalculateWpNumber()
        {
            // Rounds up so a partial workplace still counts. Area 10 with 4.5 per workplace gives
            // 10 / 4.5 ≈ 2.22, which becomes 3. Because the setter keeps SquarePerWp at 1 or
            // above, the divisor is never zero.
            return Math.Ceiling(Contour.RoomArea / SquarePerWp);
        }

        public override MarkersItemObject MarkersItem => new MarkersItemObject();

        /// <summary>
        /// Puts the rounded count into the localized tooltip template, formatted with no explicit
        /// format string.
        /// </summary>
        protected override string GetTooltipString() =>
            string.Format(WireCommonLocalizationDictionary.ВГдеТолькоРассчВт.GetLocalizedString(),
                DoubleParser.ToString(CalculateWpNumber(), (string?) null));

        /// <summary>
        /// Returns the same text as the overridden tooltip string.
        /// </summary>
        public string GetTooltip()
        {
            return GetTooltipString();
        }

        public static double SquarePerWpStatic { get; set; } = SquarePerWpDefault;
    }

    public class ScsRoomSpecialConverter : Prisarix.CAE.Module.BuildingModel.RoomServices.IAppSpecificFieldsConverter
    {
        [Obsolete]
        public void CopyFields(IAcadObject srcObj, IAcadObject extension)
        {
            // Returns with no change when either object is not of the expected type.
            if (!(srcObj is ScsRoomContour srcContour))
                return;

            if (!(extension is ScsRoomExtension roomExtension))
                return;

            roomExtension.SquarePerWp = srcContour.SquarePerWp;
        }
    }
}
