/*
 * Gives the dB correction for a sound frequency, taken from the first row of the
 * frequency-correction table. The table service comes through a delegate that is invoked on every
 * call, so each lookup reads the table as it is at that moment.
 */
using System;
using Prisarix.OPS.Enums;
using Prisarix.Utils;

namespace Prisarix.OPS.GostTable
{
    /// <summary>
    ///     Провайдер поправок частот
    /// </summary>
    [Component]
    public sealed class OpsFrequencyCorrectionProvider : IOpsFrequencyCorrectionProvider
    {
        /// <summary>
        ///     Создает экземпляр
        /// </summary>
        /// <param name="tableService">Делегат сервиса таблиц</param>
        public OpsFrequencyCorrectionProvider(Func<IOpsTableService> tableService)
        {
            Guard.ThrowIf.Argument.IsNull(tableService, nameof(tableService));
            _tableService = tableService;
        }

        /// <summary>
        ///     Поправка для указанной частоты, dB
        /// </summary>
        public double GetCorrection(SoundFrequency frequency)
        {
            // A null table or a table of any other type ends here with an
            // InvalidOperationException.
            var table = _tableService()
                .GetTable(OpsTableEnum.FREQUENCY_CORRECTION) as FrequencyCorrectionTable
                    ?? throw new InvalidOperationException("The frequency correction table is not a FrequencyCorrectionTable");
            // With no rows, a default record is used: 1 kHz gives 0 and 500 Hz gives -3.2. In
            // either case, Get throws for 250 Hz and 8 kHz.
            return (table.ValuesT.Count > 0 ? table.ValuesT[0] : new FrequencyCorrectionRecord()).Get(frequency);
        }

        #region Поля

        private readonly Func<IOpsTableService> _tableService;

        #endregion
    }
}
