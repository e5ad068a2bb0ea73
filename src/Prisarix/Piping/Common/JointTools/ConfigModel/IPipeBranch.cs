/*
 * Describes one pipe entering a joint: its pipe data, the segment it belongs to, and its direction
 * given as a point.
 */
using Prisarix.Piping.Common.Pipes;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    public interface IPipeBranch
    {
        /// <summary>
        /// Данные трубы
        /// </summary>
        IDbPipe Pipe { get; }

        /// <summary>
        /// Трубопровод
        /// </summary>
        ISystemSegmentThread Segment { get; }

        /// <summary>
        /// Направление
        /// </summary>
        Point3d Direction { get; }

        /// <summary>
        /// Applies a gap of the given size to this branch.
        /// </summary>
        void SetGap(double gapSize);
    }

    
}
