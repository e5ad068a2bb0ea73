/*
 * Builds joint items for elements inside virtual fittings, choosing the builder id from the shape
 * of their branches. Only elements whose parent TbFitting is virtual count as valid; non-virtual
 * fittings are handled by JointTbFittingModelBuilder. One branch gives a gag, two coaxial branches
 * with different diameters give a reducer, and anything else gives a fitting. The position on the
 * trace comes from the parent fitting's connection data, keyed by the element's thread id.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Fitting;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    ///   <para>Класс определяет связи для трубопроводов <see cref="TbFittingElement" /> внутри узловых элементов</para>
    /// </summary>
    [Component]
    public sealed class JointTbFittingElementModelBuilder : JointTraceElementModelBuilderT<TbFittingElement>
    {
        /// <summary>
        ///   <para>Создает экземпляр класса <see cref="JointTbFittingElementModelBuilder" /></para>
        /// </summary>
        public JointTbFittingElementModelBuilder(IJointBranchResolver jointFittingBranchResolver, IAcadNetService netService)
            : base(jointFittingBranchResolver, netService)
        {
        }

        /// <inheritdoc />
        protected override Guid GetElementId(TbFittingElement element, IReadOnlyList<PipeBranch> branches)
        {
            // Examples: one branch gives GagId; two branches of diameters 100 and 50 at 180° give
            // ReducerId; three branches, or two of equal diameter, give FittingId.
            switch (branches.Count)
            {
                case 1:
                    return ElementBuilderIds.GagId;
                case 2 when IsReducer(branches[0], branches[1]):
                    return ElementBuilderIds.ReducerId;
                default:
                    return ElementBuilderIds.FittingId;
            }
        }

        private bool IsReducer(IPipeBranch branch1, IPipeBranch branch2)
        {
            // Diameters within 1e-05 of each other count as equal, and a joint between equal
            // diameters is not a reducer.
            if (branch1.Pipe.Diameter.EqualsWithEpsilon(branch2.Pipe.Diameter, 1e-05))
            {
                return false;
            }

            // The branches must point almost opposite, at an angle of at least 179°; two branches
            // at 90°, for example, fall through to FittingId.
            if (branch1.Direction.AngleTo(branch2.Direction).ToDegrees() < 179)
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        protected override bool IsValidElement(TbFittingElement element)
        {
            // Throws if the element has no TbFitting parent.
            var fitting = element.GetParent<TbFitting>() as TbFitting;
            Guard.ThrowIf.Variable.IsNull(fitting, nameof(fitting));
            // Only virtual fittings qualify, which keeps these elements apart from the fittings
            // taken by JointTbFittingModelBuilder.
            return fitting.IsVirtualFitting;
        }

        /// <inheritdoc />
        protected override Point3d GetPositionOnTrace(TbFittingElement element)
        {
            var fitting = element.GetParent<TbFitting>() as TbFitting;
            Guard.ThrowIf.Variable.IsNull(fitting, nameof(fitting));

            // A null thread id is looked up as an empty key; when no connection point is found,
            // the default Point3d value is returned.
            if (!fitting.GetConnectionData().TryGetValue(element.ThreadId ?? string.Empty, out var point))
            {
                point = default;
            }

            return point;
        }
    }
}
