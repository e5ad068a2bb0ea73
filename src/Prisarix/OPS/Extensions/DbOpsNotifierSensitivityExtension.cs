/*
 * Reads a notifier's sound level for one octave band, and falls back to the 1000 Hz level
 * SoundLevel when that band's own value is not above zero.
 */
using System;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Enums;

namespace Prisarix.OPS.Extensions
{
    public static class DbOpsNotifierSensitivityExtension
    {
        #region Methods

        public static double GetSensitivity(this IDbOpsNotifier notifier, SoundFrequency frequency)
        {
            Guard.ThrowIf.Argument.IsNull(notifier, nameof(notifier));

            // Any alias of a band falls into that band's case, since aliases share its value.
            var value = frequency switch
            {
                SoundFrequency.Hz500  => notifier.SoundLevel500,
                SoundFrequency.Hz1000 => notifier.SoundLevel,
                SoundFrequency.Hz2000 => notifier.SoundLevel2000,
                SoundFrequency.Hz4000 => notifier.SoundLevel4000,
                _                     => throw new ArgumentOutOfRangeException(nameof(frequency), frequency, null)
            };

            // For example, SoundLevel2000 of 0 and SoundLevel of 85 give 85 for Hz2000.
            return value > 0
                       ? value
                       : notifier.SoundLevel;
        }

        #endregion
    }
}
