/*
 * Holds four power-calculation items, one for each combination of mode (Normal or TechEmergency)
 * and season (Summer or Winter). GetPowerCalculation picks a single item. The ToList overloads
 * return all four items, or the pair for one mode, always ordered summer before winter.
 */
#nullable disable
namespace Prisarix.Et
{
    using System;
    using System.Collections.Generic;
    using Prisarix.Electrica;
    using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;

    public sealed class PowerCalculationItems
    {
        /// <summary>
        /// Set only in the constructor. No null check is made, so a null item passed in is returned
        /// as is.
        /// </summary>
        private readonly EtPowerCalcItem _normalSummer;
        private readonly EtPowerCalcItem _normalWinter;
        private readonly EtPowerCalcItem _techEmergencySummer;
        private readonly EtPowerCalcItem _techEmergencyWinter;

        public PowerCalculationItems(
            EtPowerCalcItem normalSummer,
            EtPowerCalcItem normalWinter,
            EtPowerCalcItem techEmergencySummer,
            EtPowerCalcItem techEmergencyWinter)
        {
            this._normalSummer = normalSummer;
            this._normalWinter = normalWinter;
            this._techEmergencySummer = techEmergencySummer;
            this._techEmergencyWinter = techEmergencyWinter;
        }

        /// <summary>
        /// For example, TechEmergency with Winter returns _techEmergencyWinter. A season other than
        /// Summer or Winter breaks out of the switch and throws.
        /// </summary>
        public EtPowerCalcItem GetPowerCalculation(
            PowerCalculationMode mode,
            PowerCalculationSeason season)
        {
            switch (mode)
            {
                case PowerCalculationMode.Normal:
                    {
                        if (season == PowerCalculationSeason.Summer)
                            return this._normalSummer;
                        if (season == PowerCalculationSeason.Winter)
                            return this._normalWinter;
                        break;
                    }
                case PowerCalculationMode.TechEmergency:
                    {
                        if (season == PowerCalculationSeason.Summer)
                            return this._techEmergencySummer;
                        if (season == PowerCalculationSeason.Winter)
                            return this._techEmergencyWinter;
                        break;
                    }
            }

            // Reached for an unknown mode or an unknown season. In both cases, the exception names
            // the mode parameter.
            throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
        }

        /// <summary>
        /// Builds a new array on each call, ordered normal summer, normal winter, tech-emergency
        /// summer, tech-emergency winter.
        /// </summary>
        public IReadOnlyList<EtPowerCalcItem> ToList() =>
            new EtPowerCalcItem[4]
            {
                this._normalSummer,
                this._normalWinter,
                this._techEmergencySummer,
                this._techEmergencyWinter
            };

        /// <summary>
        /// Returns the summer and winter items for the given mode in a new two-element array. Any
        /// other mode throws.
        /// </summary>
        public IReadOnlyList<EtPowerCalcItem> ToList(PowerCalculationMode mode)
        {
            switch (mode)
            {
                case PowerCalculationMode.Normal:
                    return new EtPowerCalcItem[2]
                    {
                        this._normalSummer,
                        this._normalWinter
                    };
                case PowerCalculationMode.TechEmergency:
                    return new EtPowerCalcItem[2]
                    {
                        this._techEmergencySummer,
                        this._techEmergencyWinter
                    };
                default:
                    throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
            }
        }
    }
}
