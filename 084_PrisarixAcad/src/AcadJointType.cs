namespace Prisarix.Acad;

/// <summary>
/// The joint position values start at 1, so 0 is not a defined member.
/// </summary>
public enum AcadJointType
{
    MIDLE = 1,
    DOWN = 2,
    UP = 3,
}
