using Prisarix.Acad.NetBuilder;

namespace Prisarix.Piping.Common.Ifaces
{
    /// <summary>
    /// A part of a vertical pipe structure (a pipe part or a cutting into a pipe) that the riser
    /// walks when it builds the connections between its linkups.
    /// </summary>
    public interface IVerticalPart : IVerticalStructSegment
    {
    }
}
