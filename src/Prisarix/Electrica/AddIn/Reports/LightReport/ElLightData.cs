/*
 * Holds one fixture type of a report record: the fixture, how many there are, and their suspension
 * heights. ElLightReportRecord reads a list of these to build its multi-line fixture type, count
 * and height columns. The attributes label each value for the report table.
 */
using System.Collections.Generic;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.Electrica.Reports.LightReport;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.Electrica.AddIn.Reports.LightReport
{
    /// <summary>
    /// Информация о светильнике
    /// </summary>
    [ElLightingTable(Text = ElectricaAddInLocalizationDictionary.ДанныеСветильника)]
    public sealed class ElLightData
    {
        #region Конструкторы

        /// <summary>
        /// Only the fixture is checked for null. The count is taken as given. The height list is
        /// stored by reference, so later changes by the caller show through Heights.
        /// </summary>
        public ElLightData(ElLighting light, int count, List<double> heightList)
        {
            Guard.ThrowIf.Argument.IsNull(light, nameof(light));
            Light = light;
            Count = count;
            Heights = heightList;
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Светильник.
        /// </summary>
        [RoomExplField(Text = WireCommonLocalizationDictionary.Светильник)]
        public ElLighting Light { get; }

        /// <summary>
        /// Количество. 
        /// </summary>
        [RoomExplField(Text = PlatformLocalizationDictionary.Количество)]
        public int Count { get; }

        /// <summary>
        /// Heights are in millimetres. ElLightReportRecord prints them as they are in one column
        /// and divided by 1000 in the metre column.
        /// </summary>
        [RoomExplField(Text = PlatformLocalizationDictionary.ВысотаПодвесаМм)]
        public IReadOnlyList<double> Heights { get; }

        #endregion
    }
}
