/*
 * One row of the noise-level reference table: a number, the purpose of the room and that room's
 * design noise level. NoiseLevelSelector shows these rows in a grid and returns the NoiseLevel of
 * the row the user picks.
 */
using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.GostTable
{
    /// <summary>
    ///     Запись о помещениях и их нагрузках
    /// </summary>
    public sealed class NoiseLevelReferenceRecord
    {
        /// <summary>
        ///     Номер
        /// </summary>
        [ColumnInfo(Name = nameof(Number), Text = OpsCoreLocalizationDictionary.NoiseLevelReferenceNumber, ColumnNumber = 0, Width = 1)]
        public int Number
        {
            get;
            set;
        }

        /// <summary>
        ///     Назначение помещения
        /// </summary>
        [ColumnInfo(Name = nameof(RoomPurpose), Text = OpsCoreLocalizationDictionary.RoomPurpose, ColumnNumber = 1, Width = 8, WordWrap = true)]
        public string RoomPurpose
        {
            // Defaults to an empty string, so a new row never holds a null purpose.
            get;
            set;
        } = string.Empty;

        /// <summary>
        ///     % 30А (Расчетный уровень звука)
        /// </summary>
        [ColumnInfo(Name = nameof(NoiseLevel), Text = OpsCoreLocalizationDictionary.EquivalentConstantNoiseLevel, ColumnNumber = 2, Width = 2)]
        public double NoiseLevel
        {
            // The only value NoiseLevelSelector returns from a chosen row.
            get;
            set;
        }
    }
}
