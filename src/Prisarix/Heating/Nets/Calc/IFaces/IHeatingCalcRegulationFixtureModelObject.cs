/*
 * Extends the fixture contract with the values a regulation fixture carries: real and calculated
 * pressure loss and Kv, a correction flag, a comment and coolant flow. Only the two Kv values are
 * settable.
 */
namespace Prisarix.Heating.Nets.Calc.IFaces;

public interface IHeatingCalcRegulationFixtureModelObject : IHeatingCalcFixtureModelObject
{
    double RealPressureLoss { get; }

    double CalculatedPressureLoss { get; }

    double RealKv { get; set; }

    double CalculatedKv { get; set; }

    bool CorrectRealPreassureLoss { get; }

    string PressureRegulationComment { get; }

    double CoolantFlow { get; }
}
