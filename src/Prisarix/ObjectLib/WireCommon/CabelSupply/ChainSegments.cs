/*
 * Defines a chain segment with a description, read-only values, a test against another segment and
 * a collapse that returns a segment. It also defines a Kz result with a phase count that can be
 * set.
 */
namespace Prisarix.ObjectLib.WireCommon.CabelSupply;

public interface IChainSegment
{
    string Description
    {
        get;
    }

    double R0
    {
        get;
    }

    double R1
    {
        get;
    }

    double X0
    {
        get;
    }

    double X1
    {
        get;
    }

    double ZNull
    {
        get;
    }

    bool CanBeCollapsedWith(IChainSegment other);

    /// <summary>
    /// Returns a segment instead of changing this one, since none of its values can be set through
    /// the interface.
    /// </summary>
    IChainSegment CollapseWith(IChainSegment next);
}

public interface IScsElKzResult
{
    int PhaseCount
    {
        get;
        set;
    }
}
