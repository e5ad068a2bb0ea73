using System;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The short-circuit currents of a point of a cable line, as the line's fault iterators compute them from the
    /// resistances up to the point (GOST 28249: one-, two- and three-phase faults at the line voltage, or the
    /// single-phase current through the phase-to-neutral impedance).
    /// </summary>
    public class ShortCircuitCurrentTests
    {
        [Fact]
        public void TheMinimalCurrentsOfAPointComeFromItsResistancesAndTheMaximalOnesAreLeft()
        {
            var point = new ScsElKzResult { Rkz_up = 0.3, Xkz_up = 0.4, Rkz_up_0 = 0.6, Xkz_up_0 = 0.8 };

            point.CalculateGostIkz(true, 230.4, 399);

            Assert.Equal(399 / (Math.Sqrt(3) * 0.5), point.Ikz_min_3.Ikz, 6);
            Assert.Equal(399, point.Ikz_min_2.Ikz, 6);
            Assert.Equal(Math.Sqrt(3) * 399 / 2.0, point.Ikz_min_1.Ikz, 6);
            Assert.False(point.Ikz_min_1.IsZ);
            Assert.Equal(0, point.Ikz_max_1.Ikz);
            Assert.Equal(0, point.Ikz_max_3.Ikz);
        }

        [Fact]
        public void ThePhaseToNeutralCurrentUsesTheNeutralImpedanceAndAPointWithoutResistanceHasNoCurrent()
        {
            var point = new ScsElKzResult { Rkz_up = 0.3, Xkz_up = 0.4, Rkz_up_0 = 0.6, Xkz_up_0 = 0.8, Znull = 0.5 };
            point.CalculatePhaseNullIkz(true, 230.4, 399);
            Assert.Equal(460.8, point.Ikz_min_1.Ikz, 6);
            Assert.True(point.Ikz_min_1.IsZ);
            Assert.Equal(399, point.Ikz_min_2.Ikz, 6);

            var unknown = new ScsElKzResult();
            unknown.CalculateGostIkz(false, 230.4, 399);
            unknown.CalculatePhaseNullIkz(true, 230.4, 399);
            Assert.Equal(0, unknown.Ikz_max_1.Ikz);
            Assert.Equal(0, unknown.Ikz_max_2.Ikz);
            Assert.Equal(0, unknown.Ikz_max_3.Ikz);
            Assert.Equal(0, unknown.Ikz_min_1.Ikz);
        }

        [Fact]
        public void APointWithOnlyTheNeutralImpedanceKnownHasAPhaseToNeutralCurrent()
        {
            var point = new ScsElKzResult { Znull = 0.5 };
            point.CalculatePhaseNullIkz(true, 230.4, 399);
            Assert.Equal(460.8, point.Ikz_min_1.Ikz, 6);
        }
    }
}
