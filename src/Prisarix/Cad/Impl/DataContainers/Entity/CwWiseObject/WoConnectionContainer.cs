/*
 * Holds one entity's connection points, an optional transform and a few flags. CopyFrom makes a
 * deep copy, rebuilding each point through WoConnectionPoint's copy constructor. The serializer
 * and the controller both read and change this data.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.Impl.DataContainers.Entity.CwWiseObject
{
    public sealed class WoConnectionContainer
    {
        public void CopyFrom([NotNull] WoConnectionContainer ci)
        {
            IsTransformMatrix = ci.IsTransformMatrix;
            // Copies the values into the existing matrix instance, because TransformMatrix has no
            // setter.
            TransformMatrix.SetFromMatrix(ci.TransformMatrix);

            IsNodeRefHp = ci.IsNodeRefHp;

            ConnectionPoints.Clear();
            foreach (WoConnectionPoint cp in ci.ConnectionPoints)
            {
                ConnectionPoints.Add(new WoConnectionPoint(cp));
            }
        }

        public bool IsTransformMatrix { get; set; }

        [NotNull]
        public List<WoConnectionPoint> ConnectionPoints { get; } = new List<WoConnectionPoint>();

        public Matrix3d TransformMatrix { get; } = new Matrix3d();

        public bool IsNodeRefHp { get; set; } = true;

        public bool SendEmptyCpCheckEvent { get; set; } = true;

        public bool IsTrueLoad { get; set; } = true;
    }
}
