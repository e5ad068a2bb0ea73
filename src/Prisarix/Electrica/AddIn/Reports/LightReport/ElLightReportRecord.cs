/*
 * Represents one row of the light-calculation output table for a room or a calculation zone. Most
 * values are set once through init. The safety and maintenance factors, working-surface height and
 * fixture columns are computed on each read from LumData and the LightData list. Each fixture
 * column writes one line per LightData entry, in list order, so the type, count and height cells
 * line up line by line. Records of the emergency-under-working-mode kind report a dash for their
 * empty fields through IDocEmptyFieldValueProvider. Other kinds return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Report.AreaDocuments;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.Electrica.Reports.LightReport;
using Prisarix.Extensions;
using Prisarix.Kit.Doc_Core.IFaces;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn.Reports.LightReport
{
    /// <summary>
    /// Запись отчета "Выходная таблица расчёта освещения" по помещению.
    /// </summary>
    [DocSubPattern(SchemaName = LightReportRecordPattern, Text = ElectricaAddInLocalizationDictionary.ЗаписьРезультатаОсвещенности)]
    [ElLightCalcReportTable(Text = ElectricaAddInLocalizationDictionary.ДанныеПомещения)]
    public sealed class ElLightReportRecord : IDocEmptyFieldValueProvider
    {
        /// <summary>
        /// This is a constant because the DocSubPattern attribute on the class needs a compile-time
        /// value as its schema name.
        /// </summary>
        public const string LightReportRecordPattern = "ElLightingRecordPattern";

        /// <summary>
        /// Joins the safety factor and the maintenance factor in one cell: a semicolon, then a line
        /// break.
        /// </summary>
        internal const string PairedValuesSeparator = ";\n";

        /// <summary>
        /// Placeholder shown in empty fields of emergency-mode records.
        /// </summary>
        private const string EmergencyModeEmptyFieldValue = "-";

        /// <summary>
        /// Помещение.
        /// </summary>
        [RoomExplField(Text = WireCommonLocalizationDictionary.Помещение)]
        public RoomContour Room { get; init; }
        
        /// <summary>
        /// Зона расчета.
        /// </summary>
        [RoomExplField(Text = WireCommonLocalizationDictionary.ОбластьОсвещения)]
        public LightingAreaContour Zone { get; init; }
        
        /// <summary>
        /// Names the area node that FillAreaTree attaches this record to. If it is null, the record
        /// is left out of the tree.
        /// </summary>
        internal IAreaContour HostingArea { get; init; }

        /// <summary>
        /// Selects the empty-field placeholder in GetEmptyFieldValue.
        /// </summary>
        internal ElLightReportRecordKind Kind { get; init; }

        /// <summary>
        /// The property argument is checked for null but not otherwise used, so one placeholder
        /// covers every empty field of the record.
        /// </summary>
        string IDocEmptyFieldValueProvider.GetEmptyFieldValue(System.Reflection.PropertyInfo recordProperty)
        {
            Guard.ThrowIf.Argument.IsNull(recordProperty, nameof(recordProperty));
            // Only the emergency-under-working-mode kind gets the dash. Returning null for every
            // other kind leaves empty fields to the default handling.
            if (Kind != ElLightReportRecordKind.EmergencyModeUnderWorkingMode)
            {
                return null;
            }

            return EmergencyModeEmptyFieldValue;
        }

        /// <summary>
        /// ВПМО помещения.
        /// </summary>
        [RoomExplField(Text = ElsLocalizationDictionary.ПравилаЭлектробезопасности)]
        public ElRoomExtension ElRoomData { get; init; }

        /// <summary>
        /// Номер или имя помещения.
        /// </summary>
        [RoomExplField(Text = ElectricaAddInLocalizationDictionary.НомерПомещенияИлиИмяЗоны)]
        public string Name { get; init; }

        /// <summary>
        /// Название помещения.
        /// </summary>
        [RoomExplField(Text = ElectricaAddInLocalizationDictionary.НаименованиеПомещенияИлиЗоны)]
        public string Description { get; init; }

        /// <summary>
        /// Площадь помещения.
        /// </summary>
        [RoomExplField(Text = ElectricaAddInLocalizationDictionary.ПлощадьПомещенияИлиЗоны_М2)]
        public double? Area { get; init; }
        
       
        /// <summary>
        /// Требуемая освещенность.
        /// </summary>
        [RoomExplField(Text = ElsLocalizationDictionary.ВыбранныйНормативYatl)]
        public double? RequiredLux { get; init; }
        
        /// <summary>
        /// Исходные данные для расчета освещения в помещении.
        /// </summary>
        [RoomExplField(Text = WireCommonLocalizationDictionary.ИсходныеДанныеДляРасчетаОсвещенности)]
        public ScsLumRoomData LumData { get; init; }

        /// <summary>
        /// The illuminance values are non-nullable and default to 0 when not set.
        /// </summary>
        [RoomExplField(Text = WireCommonLocalizationDictionary.Eмин)]
        public double EMin { get; init; }

        [RoomExplField(Text = WireCommonLocalizationDictionary.EмаксЛюкс)]
        public double EMax { get; init; }
        
        [RoomExplField(Text = WireCommonLocalizationDictionary.EсрЛюкс)]
        public double EAverage { get; init; }
        
        /// <summary>
        /// Равномерность освещения. 
        /// </summary>
        [RoomExplField(Text = ElectricaAddInLocalizationDictionary.РавномерностьОсвещенностиEmin_Eср_Emin_Emax)]
        public string Uniformity { get; init; }

        /// <summary>
        /// Высота рабочей поверхности.
        /// </summary>
        [RoomExplField(Text = WireCommonLocalizationDictionary.ВысотаРабочейПоверхностиМ)]
        public double? WorkSurfaceHeightM => LumData?.WorkSurfaceHeightMm / 1000.0;

        /// <summary>
        /// Коэффициент эксплуатации.
        /// </summary>
        [RoomExplField(Text = ElectricaAddInLocalizationDictionary.КоэффициентЭксплуатацииMF_О_е_)]
        public double? MaintenanceFactor
        {
            // Computes the maintenance factor as the reciprocal of the safety factor, rounded to
            // two places. For example, SafeCoefK 1.5 gives 1 / 1.5 = 0.666…, which rounds to 0.67,
            // and SafeCoefK 1.25 gives 0.8.
            get
            {
                // Returns null when there is no LumData or the coefficient is within 1e-5 of zero,
                // which avoids a division by zero. SafeCoefAndMaintenanceFactor then is null too.
                if (LumData == null || LumData.SafeCoefK.EqualsWithEpsilon(0, 0.00001))
                {
                    return null;
                }
                // Math.Round with no mode argument uses round-half-to-even.
                return Math.Round(1 / LumData.SafeCoefK, 2);
            }
        }

        /// <summary>
        /// Коэффициенты: «Запаса»(SF) и «эксплуатации»(MF) (о.е.)
        /// </summary>
        [RoomExplField(Text = ElectricaAddInLocalizationDictionary.Кз_MF_О_е_)]
        public string SafeCoefAndMaintenanceFactor =>
            LumData == null || MaintenanceFactor == null
                ? null
                : DoubleParser.ToString(LumData.SafeCoefK, null) + PairedValuesSeparator +
                  DoubleParser.ToString(MaintenanceFactor.Value, null);
        
        /// <summary>
        /// КПД светильника (о.е.).
        /// </summary>
        [RoomExplField(Text = ElectricaAddInLocalizationDictionary.Ки_О_е_)]
        public double? UtilizationFactor { get; init; }

        /// <summary>
        /// Рассчитанная освещенность.
        /// </summary>
        [RoomExplField(Text = WireCommonLocalizationDictionary.РассчетнаяОсвещенностьL)]
        public double? CalculatedLux { get; init; }
        
        /// <summary>
        /// Метод расчета КИ для помещения.
        /// </summary>
        [RoomExplField(Text = WireCommonLocalizationDictionary.МетодРасчетаКоэффициентаИспользованияНаПомещение)]
        public string KiMethodRoomIndex { get; init; }
        
        /// <summary>
        /// Номер корпуса помещения.
        /// </summary>
        [RoomExplField(Text = CaeProjectLocalizationDictionary.Номер_корпуса)]
        public int? BuildingNumber { get; init; }

        /// <summary>
        /// Номер этажа.
        /// </summary>
        [RoomExplField(Text = CaeProjectLocalizationDictionary.Номер_этажа)]
        public int? FloorNumber { get; init; }

        /// <summary>
        /// Список светильников помещения.
        /// </summary>
        [RoomExplField(Text = ElectricaAddInLocalizationDictionary.ТипСветильника)]
        public string Lightings
        {
            // Lists one fixture per line, in LightData order, with a newline before every entry
            // except the first. An empty LightData list gives an empty string.
            get
            {
                string resultString = string.Empty;
                foreach (var lightData in LightData)
                {
                    if (!string.IsNullOrEmpty(resultString))
                    {
                        resultString += "\n";
                    }

                    // Each line is the name taken from the fixture's Db record.
                    resultString += lightData.Light.Db.DbName;
                }

                return resultString;
            }
        }

        /// <summary>
        /// Uses the same line layout as Lightings, so each count sits beside its fixture. For
        /// example, entries with counts 4 and 2 give "4\n2".
        /// </summary>
        [RoomExplField(Text = ElectricaAddInLocalizationDictionary.ЧислоСветильников)]
        public string LightingCount
        {
            get
            {
                string resultString = string.Empty;
                foreach (var lightData in LightData)
                {
                    if (!string.IsNullOrEmpty(resultString))
                    {
                        resultString += "\n";
                    }

                    resultString += lightData.Count.ToString();
                }

                return resultString;
            }
        }
        
        /// <summary>
        /// Gives each entry its own line, with that entry's heights joined by "; ". For example,
        /// two fixtures with heights 2500 and 3000 plus one fixture with a single height give two
        /// lines.
        /// </summary>
        [RoomExplField(Text = ElectricaAddInLocalizationDictionary.ВысотыМм)]
        public string LightingHeightsInMm
        {
            get
            {
                string resultString = string.Empty;

                foreach (var lightData in LightData)
                {
                    if (!string.IsNullOrEmpty(resultString))
                    {
                        resultString += "\n";
                    }

                    resultString += StringUtils.CombineStringsWithSeparator(
                        lightData.Heights.Select(x => DoubleParser.ToString(x, null)), "; ");
                }

                return resultString;
            }
        }

        /// <summary>
        /// Uses the same layout as the millimetre column, with each height divided by 1000 before
        /// formatting, so 2500 mm becomes 2.5.
        /// </summary>
        [RoomExplField(Text = ElectricaAddInLocalizationDictionary.ВысотыМ)]
        public string LightingHeightsInM
        {
            get
            {
                string resultString = string.Empty;

                foreach (var lightData in LightData)
                {
                    if (!string.IsNullOrEmpty(resultString))
                    {
                        resultString += "\n";
                    }

                    resultString += StringUtils.CombineStringsWithSeparator(
                        lightData.Heights.Select(x => DoubleParser.ToString(x / 1000.0, null)), "; ");
                }

                return resultString;
            }
        }

        /// <summary>
        /// Created empty with the record and filled by the caller. The getter-only property keeps
        /// the list itself fixed but allows adding entries. Every fixture column re-reads it on
        /// each access.
        /// </summary>
        public List<ElLightData> LightData { get; } = new List<ElLightData>();
    }
}
