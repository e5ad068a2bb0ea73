/*
 * Declares the selection of a regulation fixture against a ring to balance, given the allowed
 * pressure difference between rings.
 */
namespace Prisarix.Heating.Nets.Calc.IFaces;

public interface IHeatingRegulationFixtureAutoSelector
{
	void AutoSelectFixture(IHeatingCalcRegulationFixtureModelObject regulationFixture,
		IHeatingCirculatingRing ringForBalance, double allowedRingsPressureDifference);
}
