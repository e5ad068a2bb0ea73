/*
 * Gives an object settable inlet and air temperatures and a temperature loss computed from coolant
 * flow and current temperature.
 */
namespace Prisarix.Heating.Nets.Calc.IFaces;

public interface ITemperatureLossObject
{
    double InTemperature { get; set; }
    double AirTemperature { get; set; }


    double CalcTemperatureLoss(double coolantFlow, double curTemperature);
}
