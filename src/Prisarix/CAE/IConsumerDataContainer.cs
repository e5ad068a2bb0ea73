/*
 * Holds a consumer's id, its drawing object and its electrical values. Every member can be read
 * and written except TgPhi, which is read-only.
 */
namespace Prisarix.CAE;

using Prisarix.Acad;
using Prisarix.Electrica;

public interface IConsumerDataContainer
{
    ConsumerId ConsumerId
    {
        get;
        set;
    }

    IAcadObject ConsumerObject
    {
        get;
        set;
    }

    double CosPhi
    {
        get;
        set;
    }

    int Count
    {
        get;
        set;
    }

    double Inom
    {
        get;
        set;
    }

    bool IsSupply
    {
        get;
        set;
    }

    double Istart
    {
        get;
        set;
    }

    double Ki
    {
        get;
        set;
    }

    double Kpd
    {
        get;
        set;
    }

    double Kstart
    {
        get;
        set;
    }

    ElPhaseEnum Phase
    {
        get;
        set;
    }

    double Pnom
    {
        get;
        set;
    }

    double Qnom
    {
        get;
        set;
    }

    /// <summary>
    /// TgPhi is the only read-only member, so callers can't assign it and any value comes from the
    /// implementation.
    /// </summary>
    double TgPhi
    {
        get;
    }
}
