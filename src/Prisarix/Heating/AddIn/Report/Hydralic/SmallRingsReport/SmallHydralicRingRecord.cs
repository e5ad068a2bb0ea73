/*
 * Formats one calculated circulating ring as a row of the small-rings report. Each numeric value
 * becomes text with its own rounding, and the ring's segment sections are joined into one
 * comma-separated cell. The class and its properties carry the SmallRingsHydralicTable and
 * SmallRingsHydralicTableField attributes that SmallHydralicRingsReport.CreateSchema registers.
 * The parameterless constructor leaves every cell null, and SmallHydralicRingsUpdateCmd uses it to
 * build a network header row that holds only Name.
 */
using System.ComponentModel;
using Prisarix.CAE.Localization;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.AddIn.Report.Hydralic.SmallRingsReport
{
    /// <summary>Запись ведомости малых циркуляционных колец</summary>
    [SmallRingsHydralicTable(Text = HtAddinLocalizationDictionary.ЗаписьГидравлическогоОтчетаОтопления)]
    public class SmallHydralicRingRecord
    {
        public SmallHydralicRingRecord() { }

        public SmallHydralicRingRecord(IHeatingCirculatingRing circulatingRing)
        {
            Name = circulatingRing.Name;
            // The Round extension cuts the available head to two places. The regulation value is
            // written without rounding, and length and average loss are rounded to whole numbers.
            PreassureDiff = DoubleParser.ToString(circulatingRing.PreassureDiff.Round(2), null);
            RegulationPreassureDiff = DoubleParser.ToString(circulatingRing.RegulationPreassureDiffInkPa, null);
            StandPipes = circulatingRing.StandPipes;
            PressureRegulationFixtures = circulatingRing.PressureRegulationFixtures;
            Length = DoubleParser.ToString(circulatingRing.Length.Round(0), null);
            AveragePreassureLoss = DoubleParser.ToString(circulatingRing.AveragePreassureLoss.Round(0), null);
            // The total loss is divided by 1000 and then rounded to two places: 12346 becomes
            // 12.346, then 12.35. This cell is therefore in a unit a thousand times larger than
            // the ring's PreassureLoss.
            PreassureLoss = DoubleParser.ToString((circulatingRing.PreassureLoss / 1000.0).Round(2), null);
            // Each section is appended with a trailing comma. Appending to the initially null
            // property works because C# string concatenation treats null as empty.
            foreach (var segment in circulatingRing.Segments)
                Sections += $"{segment.Section},";
            // A ring without segments leaves Sections null, and it becomes an empty string.
            // Otherwise the trailing comma is trimmed, so sections 1, 2 and 3 give "1,2,3".
            Sections = string.IsNullOrEmpty(Sections)
                ? string.Empty
                : Sections.TrimEnd(',');
        }

        /// <summary>Имя кольца</summary>
        [SmallRingsHydralicTableField(
            Text = PlatformLocalizationDictionary.Имя,
            Category = PlatformLocalizationDictionary.Основное)]
        public string Name { get; set; }

        /// <summary>Участки кольца</summary>
        [SmallRingsHydralicTableField(
            Text = HtNetsLocalizationDictionary.УчасткиКольца,
            Category = PlatformLocalizationDictionary.Основное)]
        public string Sections { get; set; }

        /// <summary>Длина</summary>
        [SmallRingsHydralicTableField(
            Text = PlatformLocalizationDictionary.Длина,
            Category = PlatformLocalizationDictionary.Параметры)]
        public string Length { get; set; }

        /// <summary>Среднее удельное давление</summary>
        [SmallRingsHydralicTableField(
            Text = HtNetsLocalizationDictionary.СреднееУдельноеДавление,
            Category = PlatformLocalizationDictionary.Параметры)]
        public string AveragePreassureLoss { get; set; }

        /// <summary>потеря давления</summary>
        [SmallRingsHydralicTableField(
            Text = HtNetsLocalizationDictionary.ПотеряДавленияВКольце,
            Category = PlatformLocalizationDictionary.Параметры)]
        public string PreassureLoss { get; set; }

        /// <summary>Располагаемый напор</summary>
        [SmallRingsHydralicTableField(
            Text = HtNetsLocalizationDictionary.РасполагаемыйНапор,
            Category = PlatformLocalizationDictionary.Основное)]
        public string PreassureDiff { get; set; }

        /// <summary>Располагаемый напор для регулирующего клапана</summary>
        [SmallRingsHydralicTableField(
            Text = HtNetsLocalizationDictionary.РасполагаемыйНапорНаРегулирующемКлапане,
            Category = PlatformLocalizationDictionary.Основное)]
        public string RegulationPreassureDiff { get; set; }

        /// <summary>Показание высоты столб</summary>
        [SmallRingsHydralicTableField(
            Text = HtNetsLocalizationDictionary.ПоказанияВысотыВодянойСтолб,
            Category = PlatformLocalizationDictionary.Основное)]
        public string StandPipes { get; set; }

        /// <summary>Установка регулирования давления</summary>
        [SmallRingsHydralicTableField(
            Text = HtNetsLocalizationDictionary.УгольОткрытияРегулирующегоКлапана,
            Category = PlatformLocalizationDictionary.Основное)]
        public string PressureRegulationFixtures { get; set; }
    }
}
