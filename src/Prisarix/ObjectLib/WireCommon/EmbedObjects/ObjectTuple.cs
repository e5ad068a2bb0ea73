/*
 * Holds one pending link between an object and a trace, giving the target point, the connection
 * indices and the place along the trace. It sorts first by segment and then by position within the
 * segment.
 */
using Prisarix.Acad.Ifaces;
using Prisarix.Utils.Point3d;
using System;

namespace Prisarix.ObjectLib.WireCommon.EmbedObjects
{
    internal sealed class ObjectTuple<T> : IComparable<ObjectTuple<T>>
        where T : class, ITraceVerticalObject
    {
        public Point3d Point = default; //точка для клемм
        public int TraceCpInd; //-1 - инцут
        public int ObjCpInd; //индекс клемы
        /// <summary>
        /// Updated in place by the split handler when the trace is re-keyed to a new part.
        /// </summary>
        public int SegmentId;
        public double PositionInSegment;

        public ObjectTuple(T obj) => this.Obj = obj;

        public T Obj { get; }

        public int CompareTo(ObjectTuple<T>? other)
        {
            // The segment is compared first. For example, segment 1 at 0.9 sorts before segment 2
            // at 0.1.
            if (this.SegmentId != other.SegmentId)
            {
                return this.SegmentId.CompareTo(other.SegmentId);
            }
            return this.PositionInSegment.CompareTo(other.PositionInSegment);
        }
    }
}
