/*
 * Builds joint model items for vertical pipe linkups. Every linkup counts as valid, and each one
 * gets the fitting builder id whatever its branches are. The existing joint of a linkup is looked
 * up among the joints held by the linkup's parent object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    ///   <para>Класс определяет соединения патрубков и трубопроводов объекта <see cref="TbVerticalPipeLinkup" /></para>
    /// </summary>
    [Component]
    public sealed class JointLinkupModelBuilder : JointVerticalElementModelBuilder<TbVerticalPipeLinkup>
    {
        /// <summary>
        ///   <para>Создает экземпляр класса <see cref="JointLinkupModelBuilder" /></para>
        /// </summary>
        public JointLinkupModelBuilder(IJointBranchResolver jointBranchResolver, IAcadNetService netService)
            : base(jointBranchResolver, netService)
        {
        }

        /// <inheritdoc />
        protected override Guid GetElementId(TbVerticalPipeLinkup element, IReadOnlyList<PipeBranch> branches)
        {
            // Branches are ignored here; a linkup is always reported under the fitting id.
            return ElementBuilderIds.FittingId;
        }

        /// <inheritdoc />
        protected override bool IsValidElement(TbVerticalPipeLinkup element)
        {
            return true;
        }

        /// <inheritdoc />
        protected override IDataJoint? GetElementJoint(TbVerticalPipeLinkup element)
        {
            // A linkup without a parent object has no joint to look up.
            if (element.ParentObject is not { } parentData)
            {
                return null;
            }

            // Reference equality picks the joint whose Linkup is this very instance; if none
            // matches, the result is null.
            return parentData.GetChildren<IDataJoint>().FirstOrDefault(j => ReferenceEquals(j.Linkup, element));
        }
    }
}
