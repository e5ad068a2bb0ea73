/*
 * Holds two delta U values that can be set: the upper one and the fider one.
 */
namespace Prisarix.Electrica;

public interface IGroupNetConsumers
{
    double UpperDeltaU
    {
        get;
        set;
    }

    double FiderDeltaU
    {
        get;
        set;
    }
}
