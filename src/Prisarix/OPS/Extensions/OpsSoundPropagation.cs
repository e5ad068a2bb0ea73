/*
 * Applies inverse-square falloff, 20·log10 of the distance in metres, to decibel levels, and sums
 * several levels by energy through OpsSoundSuperPositionCalculator, rounding to two decimals.
 */
using System;
using System.Collections.Immutable;

namespace Prisarix.OPS.Extensions
{
    public static class OpsSoundPropagation
    {
        #region Methods

        public static double GetLevelAtDistance(double sourceLevelDb, double distanceM)
        {
            // 90 dB at 2 m gives 90 - 6.02 = 83.98; at 1 m nothing is lost, and a distance of 0
            // gives positive infinity.
            var result = sourceLevelDb - 20 * Math.Log10(distanceM);

            return Math.Round(result, 2);
        }

        public static double GetListenerLevelAtDistance(
            this double sourceLevelDb,
            double distanceM,
            double frequencyCorrectionDb)
        {
            var correctedSourceLevelDb = sourceLevelDb + frequencyCorrectionDb;

            var result = GetLevelAtDistance(correctedSourceLevelDb, distanceM);

            return result;
        }

        /// <summary>
        /// Levels of zero or below are skipped, and an empty array sums to 0.
        /// </summary>
        public static double SumLevels(this ImmutableArray<double> levels)
        {
            var calculator = new OpsSoundSuperPositionCalculator();

            foreach (var level in levels)
            {
                calculator.AddSoundLevel(level);
            }

            return Math.Round(calculator.SuperPositionValue, 2);
        }

        #endregion
    }
}
