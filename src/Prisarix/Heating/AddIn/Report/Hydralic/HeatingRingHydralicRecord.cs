/*
 * Turns a calculated heating circulating ring, or one of its segments, into a row of string cells
 * for the hydraulic report table. One constructor fills a summary row from an
 * IHeatingCirculatingRing and the other fills a detailed row from an IHeatingSegment. Both
 * constructors round each number with Math.Round before DoubleParser.ToString turns it into text,
 * so every property holds finished text. The HeatingRingHydralicTable attribute on the class and
 * the HeatingHydralicTableField attribute on each property are the attribute types that
 * HeatingRingHydralicReport.CreateSchema registers, and they tie this record to that report's
 * table.
 */
using System;
using System.ComponentModel;
using Prisarix.CAE.Localization;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.AddIn.Report.Hydralic
{
    /// <summary>записи гидравлического отчета отопления</summary>
    [HeatingRingHydralicTable(Text = HtAddinLocalizationDictionary.ЗаписьГидравлическогоОтчетаОтопления)]
    public class HeatingRingHydralicRecord
    {
        /// <summary>
        /// Leaves every property null.
        /// </summary>
        public HeatingRingHydralicRecord()
        {
        }

        /// <summary>Конструктор записи для циркуляционного кольца</summary>
        /// <param name="ring"></param>
        public HeatingRingHydralicRecord(IHeatingCirculatingRing ring)
        {
            // A ring row puts a localized label in the Section cell instead of a segment
            // identifier. It leaves Heat, CoolantFlow, Diameter, ResistivityOfFriction and
            // CoolantVelocity null.
            Section = CaeProjectLocalizationDictionary.Участок.GetLocalizedString();
            // Ring length and the three loss values are rounded to whole numbers. Math.Round
            // without digits rounds midpoints to even, so 152.5 becomes 152 and 153.5 becomes 154.
            // Only the local resistance coefficient sum keeps six decimals, through
            // DoubleToString.
            Length = DoubleParser.ToString(Math.Round(ring.Length), null);
            CoefficientsOfLocalResistanceSum = DoubleToString(ring.CoefficientsOfLocalResistanceSum);
            PressureLossToFriction = DoubleParser.ToString(Math.Round(ring.PressureLossToFriction), null);
            PressureLossToLocalResistance = DoubleParser.ToString(Math.Round(ring.PressureLossToLocalResistance), null);
            // The total comes from the ring's PreassureLoss property and is stored in
            // PressureLossSum.
            PressureLossSum = DoubleParser.ToString(Math.Round(ring.PreassureLoss), null);
        }

        /// <summary>Конструктор записи для участка</summary>
        /// <param name="segment"></param>
        public HeatingRingHydralicRecord(IHeatingSegment segment)
        {
            // A segment row fills every cell. Section is the segment's own Section value as text,
            // and every numeric cell keeps up to six decimals.
            Section = segment.Section.ToString();
            Heat = DoubleToString(segment.Heat);
            CoolantFlow = DoubleToString(segment.CoolantFlow);
            Diameter = DoubleToString(segment.Diameter);
            Length = DoubleToString(segment.Length);
            ResistivityOfFriction = DoubleToString(segment.ResistivityOfFriction);
            CoolantVelocity = DoubleToString(segment.CoolantVelocity);
            CoefficientsOfLocalResistanceSum = DoubleToString(segment.CoefficientsOfLocalResistanceSum);
            PressureLossToFriction = DoubleToString(segment.PressureLossToFriction);
            PressureLossToLocalResistance = DoubleToString(segment.PressureLossToLocalResistance);
            PressureLossSum = DoubleToString(segment.PressureLossSum);
        }

        /// <summary>
        /// Shared formatting for the six-decimal cells: the value is rounded to six places before
        /// DoubleParser writes it, so 0.12345678 is written from 0.123457. Math.Round with a digit
        /// count also rounds midpoints to even.
        /// </summary>
        private static string DoubleToString(double value) => DoubleParser.ToString(Math.Round(value, 6), null);

        /// <summary>Участок</summary>
        [HeatingHydralicTableField(
            Text = HtNetsLocalizationDictionary.УчасткиКольца,
            Category = PlatformLocalizationDictionary.Основное)]
        public string Section { get; set; }

        /// <summary>Тепловая нагрузка участка </summary>
        [HeatingHydralicTableField(
            Text = HtNetsLocalizationDictionary.ТепловаяНагрузкаУчастка,
            Category = PlatformLocalizationDictionary.Основное)]
        public string Heat { get; set; }

        /// <summary>Расчетный расход теплоносителя на участке </summary>
        [HeatingHydralicTableField(
            Text = HtNetsLocalizationDictionary.РасходТеплоносителяНаУчастке,
            Category = PlatformLocalizationDictionary.Основное)]
        public string CoolantFlow { get; set; }

        /// <summary>Длина</summary>
        [HeatingHydralicTableField(
            Text = PlatformLocalizationDictionary.Длина,
            Category = PlatformLocalizationDictionary.Основное)]
        public string Length { get; set; }

        /// <summary>Расчетный диаметр участка </summary>
        [HeatingHydralicTableField(
            Text = HtNetsLocalizationDictionary.ДиаметрУчастка,
            Category = PlatformLocalizationDictionary.Основное)]
        public string Diameter { get; set; }

        /// <summary>Удельная потеря давления на трение </summary>
        [HeatingHydralicTableField(
            Text = HtNetsLocalizationDictionary.УдельнаяПотеряДавленияНаТрение,
            Category = PlatformLocalizationDictionary.Основное)]
        public string ResistivityOfFriction { get; set; }

        /// <summary>Скорость теплоносителя </summary>
        [HeatingHydralicTableField(
            Text = HtNetsLocalizationDictionary.СкоростьТеплоносителя,
            Category = PlatformLocalizationDictionary.Основное)]
        public string CoolantVelocity { get; set; }

        /// <summary>сумма коэффициентов местных сопротивлений</summary>
        [HeatingHydralicTableField(
            Text = HtNetsLocalizationDictionary.СуммаКоэффициентовМестныхСопротивлений,
            Category = PlatformLocalizationDictionary.Основное)]
        public string CoefficientsOfLocalResistanceSum { get; set; }

        /// <summary>Потери давления на трение</summary>
        [HeatingHydralicTableField(
            Text = HtNetsLocalizationDictionary.ПотеряДавленияНаТрение,
            Category = PlatformLocalizationDictionary.Основное)]
        public string PressureLossToFriction { get; set; }

        /// <summary>потеря давления на местные сопротивления</summary>
        [HeatingHydralicTableField(
            Text = HtNetsLocalizationDictionary.ПотеряДавленияНаМестныеСопротивления,
            Category = PlatformLocalizationDictionary.Основное)]
        public string PressureLossToLocalResistance { get; set; }

        /// <summary>Суммарные потери давления:</summary>
        [HeatingHydralicTableField(
            Text = HtNetsLocalizationDictionary.СуммарныеПотериДавления,
            Category = PlatformLocalizationDictionary.Основное)]
        public string PressureLossSum { get; set; }
    }
}
