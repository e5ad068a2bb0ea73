/*
 * Describes one row of a height-range table: a ceiling-height interval, plus the spacing between
 * sensors and the sensor-to-wall distance that apply inside it. LinearTable.GetValue finds the row
 * whose interval holds a height and copies the two distances into a LinearValue. The ColumnInfo
 * numbers place the properties in the grid.
 */
using Prisarix.CAE.Model.TableService;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.GostTable
{
    /// <summary>
    /// Запись таблицы с расчетом
    /// </summary>
    public class LinearSensorRecord : ArgValRecord<double, LinearValue>
    {
        #region Свойства

        /// <summary>
        /// Высота, от (м)
        /// </summary>
        [ColumnInfo(Name = nameof(HeightFrom), 
            Text = ObjectLibOpsLocalizationDictionary.HeightFromM,
            ColumnNumber = 0)]
        public double HeightFrom
        {
            // Lower bound, exclusive. LinearTable.GetValue needs the height to be strictly greater
            // than this value, so a height equal to HeightFrom does not match this row.
            get;
	        set;
        }
        /// <summary>
        /// Высота, до (м)
        /// </summary>
        [ColumnInfo(Name = nameof(HeightTo),
            Text = ObjectLibOpsLocalizationDictionary.HeightToM,
            ColumnNumber = 1)]
        public double HeightTo
        {
            // Upper bound, inclusive. For rows 0–3.5 and 3.5–6, a height of 3.5 matches the first
            // row and 3.6 matches the second.
            get;
	        set;
        }

        /// <summary>
        /// Между извещателями
        /// </summary>
        [ColumnInfo(Name = nameof(BetweenSensors),
            Text = ObjectLibOpsLocalizationDictionary.BetweenSensors,
            ColumnNumber = 3)]
        public double BetweenSensors
        {
            // Copied into LinearValue.BetweenSensors when this row matches.
            get;
	        set;
        }

        /// <summary>
        /// От извещателя до стены
        /// </summary>
        [ColumnInfo(Name = nameof(BetweenSensorAndWall),
            Text = ObjectLibOpsLocalizationDictionary.BetweenSensorAndWall,
            ColumnNumber = 4)]
        public double BetweenSensorAndWall
        {
            // Copied into LinearValue.BetweenSensorAndWall when this row matches.
            get;
	        set;
        }
        #endregion
    }
}
