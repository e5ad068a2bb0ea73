/*
 * Chooses a regulating fixture's Kv, and if needed a different database fixture, so that a ring's
 * leftover pressure difference ends up within the allowed percentage. A ring already within
 * tolerance keeps its real Kv. Otherwise a target window of extra pressure loss is derived, and a
 * Kv is computed for its upper end. The current fixture's achievable range is tried first, then
 * the alternatives from the auto-selector.
 */
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Piping.Common.Calc;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Valves;
using Prisarix.Utils;
using System;
using Prisarix.PipingDB.IFaces;
using System.Linq;

namespace Prisarix.Heating.Nets.Calc.CalcHelpers;

[Component]
internal sealed class HeatingRegulationFixtureAutoSelector : IHeatingRegulationFixtureAutoSelector
{
    #region Fields
    private readonly IDbFixtureAutoSelector _fixtureAutoSelector;
    private readonly IFixturePressureLossAndKvCalculator _pressureLossAndKvCalculator;
    /// <summary>
    /// The allowed difference is divided by this value to set the lower margin at one tenth of the
    /// allowed pressure.
    /// </summary>
    private const int PossibleError = 10;
    #endregion

    #region Constructor
    public HeatingRegulationFixtureAutoSelector(IDbFixtureAutoSelector fixtureAutoSelector, IFixturePressureLossAndKvCalculator pressureLossAndKvCalculator)
    {
        _fixtureAutoSelector = fixtureAutoSelector;
        _pressureLossAndKvCalculator = pressureLossAndKvCalculator;
    }
    #endregion

    #region Implementation of IHeatingRegulationFixtureAutoSelector

    public void AutoSelectFixture(IHeatingCalcRegulationFixtureModelObject regulationFixture, IHeatingCirculatingRing ringForBalance, double allowedRingsPressureDifference)
    {
        if (ringForBalance.PreassureDiff < allowedRingsPressureDifference && regulationFixture.CorrectRealPreassureLoss)
        {
            regulationFixture.CalculatedKv = regulationFixture.RealKv;

            return;
        }

        // This gives pressure per percent point, because PreassureDiff is RegulationPreassureDiff
        // / mainLoss · 100. For example, 1000 / 20 = 50.
        var delimiter = ringForBalance.PreassureDiff == 0 ? 0 : ringForBalance.RegulationPreassureDiff / ringForBalance.PreassureDiff;

        // With the example figures and an allowed difference of 10, the allowance is 500. This
        // gives a minimum margin of 50 and a maximum margin of 450.
        var minErrorPreassure = delimiter * allowedRingsPressureDifference / PossibleError;
        var maxErrorPreassure = delimiter * allowedRingsPressureDifference - minErrorPreassure;

        // The margins are divided by 1000 to match the kPa figure. For example, a difference of
        // 1.0 kPa gives 0.95 here and 0.55 on the next line, which leaves between 1% and 9% of the
        // main-ring loss unbalanced.
        var calculatedMinRegulation = Math.Round(ringForBalance.RegulationPreassureDiffInkPa - (minErrorPreassure / 1000), 2);
        var calculatedMaxRegulation = Math.Round(ringForBalance.RegulationPreassureDiffInkPa - (maxErrorPreassure / 1000), 2);

        // The names are crossed: the smaller calculated value gives the lower bound of the window.
        // Both bounds are added to the fixture's current real loss.
        var minRegulationPreassureLoss = regulationFixture.RealPressureLoss + calculatedMaxRegulation;
        var maxRegulationPreassureLoss = regulationFixture.RealPressureLoss + calculatedMinRegulation;
        var deviceCoolantFlow = regulationFixture.CoolantFlow;
        // This Kv, computed from the upper bound, is what remains if no fixture can reach the
        // window.
        regulationFixture.CalculatedKv = _pressureLossAndKvCalculator.CalculateKv(deviceCoolantFlow, maxRegulationPreassureLoss);

        var dbFixture = regulationFixture.DbFixture;
        if (dbFixture is null)
        {
            regulationFixture.RealKv = regulationFixture.CalculatedKv;

            return;
        }
        // NaN means the current fixture cannot reach the window.
        var suitableRegulation = FindSuitableRegulation(minRegulationPreassureLoss, maxRegulationPreassureLoss, deviceCoolantFlow, dbFixture);

        if (!double.IsNaN(suitableRegulation))
        {
            regulationFixture.CalculatedKv = _pressureLossAndKvCalculator.CalculateKv(deviceCoolantFlow, suitableRegulation);
            regulationFixture.RealKv = regulationFixture.CalculatedKv;
            return;
        }
        // Only alternatives that can reach the window are kept, sorted by how close their
        // MaxPreassure is to the window's upper bound.
        var fittings = _fixtureAutoSelector.SelectSuitableFixtures(regulationFixture.DbFixture)
            .Where(f => f != null)
            .Where(f => !double.IsNaN(FindSuitableRegulation(minRegulationPreassureLoss, maxRegulationPreassureLoss, deviceCoolantFlow, f)))
            .OrderBy(f => Math.Abs(f.MaxPreassure - maxRegulationPreassureLoss))
            .ToList();

        // The closest fixture whose maximum exceeds the upper bound is preferred; otherwise the
        // closest one overall is taken. If the list is empty, RealKv is left unchanged.
        var appropriateFitting = fittings.FirstOrDefault(f => f.MaxPreassure > maxRegulationPreassureLoss) ?? fittings.FirstOrDefault();

        if (appropriateFitting != null)
        {
            regulationFixture.Fixture.DbId = appropriateFitting.DbId;
            // The target is capped at the chosen fixture's maximum pressure.
            var maxRegulation = appropriateFitting.MaxPreassure > maxRegulationPreassureLoss ? maxRegulationPreassureLoss : appropriateFitting.MaxPreassure;

            regulationFixture.CalculatedKv = _pressureLossAndKvCalculator.CalculateKv(deviceCoolantFlow, maxRegulation);
            regulationFixture.RealKv = regulationFixture.CalculatedKv;
        }
    }

    private double FindSuitableRegulation(double minRegulation, double maxRegulation, double coolantFlow, IDbPressureRegulationFixture fixture)
    {
        // The highest Kv gives the smallest drop, floored by MinPreassure. The lowest Kv gives the
        // largest drop, capped by MaxPreassure. So maximumPreassureDrop is the lower end of the
        // achievable range, and the range is empty when it exceeds the upper end.
        var maximumPreassureDrop = Math.Max(_pressureLossAndKvCalculator.CalculatePressureLoss(coolantFlow, fixture.MaxKv), fixture.MinPreassure);
        var minimumPreassureDrop = Math.Min(_pressureLossAndKvCalculator.CalculatePressureLoss(coolantFlow, fixture.MinKv), fixture.MaxPreassure);
        var suitableRegulation = double.NaN;

        if (maximumPreassureDrop > minimumPreassureDrop)
        {
            return double.NaN;
        }

        // The window's upper bound is used if it lies in the range. Otherwise the range's upper
        // end is used when the lower bound lies in the range or the window spans the whole range.
        // If none of these holds, the result stays NaN.
        if (maxRegulation.InInterval(maximumPreassureDrop, minimumPreassureDrop, 1E-5))
        {
            suitableRegulation = maxRegulation;
        }
        else if (minRegulation.InInterval(maximumPreassureDrop, minimumPreassureDrop, 1E-5))
        {
            suitableRegulation = minimumPreassureDrop;
        }
        else if (minRegulation < maximumPreassureDrop && maxRegulation > minimumPreassureDrop)
            suitableRegulation = minimumPreassureDrop;
        return suitableRegulation;
    }
    #endregion
}
