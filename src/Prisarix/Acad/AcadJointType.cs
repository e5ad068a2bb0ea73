namespace Prisarix.Acad;

/// <summary>
/// The joint position values start at 1, so 0 is not a defined member.
/// </summary>
public enum AcadJointType
{
    MIDLE = 1,
    DOWN = 2,
    UP = 3,

    // Other names the piping callers give to the same positions: the top end of a riser segment
    // opens it, the bottom end closes it, and a middle level passes the flow on both ways.
    Opened = UP,
    Closed = DOWN,
    OneWay = MIDLE,
    VerticalPipeLinkupWithFlow = MIDLE,
}
