/*
 * Gives an object a read-only voltage value stored as a double.
 */
namespace Prisarix.Electrica;

public interface ICustomVoltage
{
    double VoltageValue
    {
        get;
    }
}
