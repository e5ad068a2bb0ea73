/*
 * Turns one calculated regulation fixture into a row of strings for the balancing hydraulic table.
 * Values come from four sources: the fixture itself, its room contour, its database fixture and
 * the first trace among its parent vertices. Any of the last three may be absent, and a missing
 * one leaves its columns null. The property attributes give each column a localized caption under
 * the Гидравлика category.
 */
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.AddIn.Report.Hydralic.BalancingReport;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Piping.Common.Localization;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;
using System;
using System.ComponentModel;
using System.Linq;
using Prisarix.Extensions;
namespace Prisarix.Heating.AddIn.Report.Hydralic
{
	[BalancingReportTable(Text = HtAddinLocalizationDictionary.ЗаписьГидравлическогоОтчетаОтопления)]
	public sealed class BalancingReportRecord
    {
        /// <summary>
        /// Leaves all columns null.
        /// </summary>
        public BalancingReportRecord()
        {
        }
        public BalancingReportRecord(IHeatingCalcRegulationFixtureModelObject regulationFixture)
        {
            // RealKv fills the cubic-metres-per-hour flow column and RealPressureLoss the
            // regulator pressure column; neither value is rounded.
            CoolantFlowInCubeMetersInHour = DoubleParser.ToString(regulationFixture.RealKv);
            RegulationPreassure = DoubleParser.ToString(regulationFixture.RealPressureLoss);
            PressureRegulationComment = regulationFixture.PressureRegulationComment;

            // Room stays null when the fixture has no RoomContour.
            var room = regulationFixture.GetContour<RoomContour>();
            if (room != null)
            {
                Room = room.RoomName;
            }
            if (regulationFixture.DbFixture != null)
            {
                Diameter = DoubleParser.ToString(regulationFixture.DbFixture.Diameter);
                // The explicit cast needs DbFixture to be a DbAcadDevice; any other type throws
                // InvalidCastException.
                Name = ((DbAcadDevice)regulationFixture.DbFixture).ShortName;
            }
            // Only the first parent vertex that is a trace is used. With several traces the rest
            // are ignored; with none, Type, Stand, the kg-per-hour flow and Section stay null.
            var tempTrace = regulationFixture.ParentsVertices.OfType<IHeatingCalcTraceModelObject>().FirstOrDefault();
            if (tempTrace != null)
            {
                // FeadSystem picks the localized Подающий text when true and the Обратный text
                // otherwise.
                Type = tempTrace.FeadSystem ? PipingCommonLocalizationDictionary.Подающий.GetLocalizedString() : PipingCommonLocalizationDictionary.Обратный.GetLocalizedString();
                Stand = tempTrace.StandPipeName;
                // Math.Round to one decimal rounds midpoints to even by default: 12.34 gives 12.3,
                // and 12.25 gives 12.2.
                CoolantFlowInKgInHour = DoubleParser.ToString(Math.Round(tempTrace.CoolantFlow, 1));
                Section = tempTrace.Section.ToString();

            }
        }

		[HeatingHydralicTableFieldAttribute(Text = PlatformLocalizationDictionary.Тип, Category = PlatformLocalizationDictionary.Гидравлика)]
		public string Type { get; set; }

		[HeatingHydralicTableFieldAttribute(Text = PipingCommonLocalizationDictionary.Стояк, Category = PlatformLocalizationDictionary.Гидравлика)]
		public string Stand { get; set; }
		[HeatingHydralicTableFieldAttribute(Text = HtNetsLocalizationDictionary.Секция, Category = PlatformLocalizationDictionary.Гидравлика)]
		public string Section { get; set; }

		[HeatingHydralicTableFieldAttribute(Text = CaeProjectLocalizationDictionary.Помещение, Category = PlatformLocalizationDictionary.Гидравлика)]
		public string Room { get; set; }

		[HeatingHydralicTableFieldAttribute(Text = PlatformLocalizationDictionary.Имя, Category = PlatformLocalizationDictionary.Гидравлика)]
		public string Name { get; set; }
		[HeatingHydralicTableFieldAttribute(Text = PipingCommonLocalizationDictionary.ПотериДавленияНаРегуляторе, Category = PlatformLocalizationDictionary.Гидравлика)]
		public string RegulationPreassure { get; set; }

		[HeatingHydralicTableFieldAttribute(Text = PipingDBLocalizationDictionary.Диаметр, Category = PlatformLocalizationDictionary.Гидравлика)]
		public string Diameter { get; set; }

		[HeatingHydralicTableFieldAttribute(Text = HtNetsLocalizationDictionary.РасходТеплоносителя, Category = PlatformLocalizationDictionary.Гидравлика)]
		public string CoolantFlowInKgInHour { get; set; }
		[HeatingHydralicTableFieldAttribute(Text = HtNetsLocalizationDictionary.РасходТеплоносителя1, Category = PlatformLocalizationDictionary.Гидравлика)]
		public string CoolantFlowInCubeMetersInHour { get; set; }

		[HeatingHydralicTableFieldAttribute(Text = PipingCommonLocalizationDictionary.Комментарии, Category = PlatformLocalizationDictionary.Гидравлика)]
		public string PressureRegulationComment { get; set; }
	}
}
