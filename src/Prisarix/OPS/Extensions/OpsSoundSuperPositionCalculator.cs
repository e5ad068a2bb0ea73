/*
 * Sums decibel levels by energy: each positive level adds 10^(L/10) to a running intensity, and
 * SuperPositionValue converts it back, so two 80 dB sources give 83.01. Reset clears the sum for
 * reuse.
 */
using System;

namespace Prisarix.OPS.Extensions
{
    public sealed class OpsSoundSuperPositionCalculator
    {
        #region Fields

        private double _soundIntensity;

        #endregion

        #region Properties

        /// <summary>
        /// An intensity under 1, including an empty sum, reports 0.
        /// </summary>
        public double SuperPositionValue => this._soundIntensity < 1
                                                ? 0
                                                : 10 * Math.Log10(this._soundIntensity);

        #endregion

        #region Methods

        public void Reset()
        {
            this._soundIntensity = 0;
        }

        public void AddSoundLevel(double soundLevel)
        {
            if (soundLevel <= 0)
            {
                return;
            }

            this._soundIntensity += Math.Pow(10, soundLevel / 10);
        }

        #endregion
    }
}
