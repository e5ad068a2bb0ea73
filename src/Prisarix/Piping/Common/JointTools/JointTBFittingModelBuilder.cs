/*
 * Builds joint items for whole TbFitting objects that are not virtual, always under the fitting
 * id. Virtual fittings are skipped here because JointTbFittingElementModelBuilder handles their
 * elements.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Piping.Common.Fitting;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    ///   <para>Класс определяет связи для тройников объекта <see cref="TbFitting" /></para>
    /// </summary>
    [Component]
    public sealed class JointTbFittingModelBuilder : JointTraceNodeElementModelBuilderT<TbFitting>
    {
        /// <summary>
        ///   <para>Создает экземпляр класса <see cref="JointTbFittingModelBuilder" /></para>
        /// </summary>
        public JointTbFittingModelBuilder(IJointBranchResolver jointFittingBranchResolver, IAcadNetService netService)
            : base(jointFittingBranchResolver, netService)
        {
        }

        /// <inheritdoc />
        protected override Guid GetElementId(TbFitting element, IReadOnlyList<PipeBranch> branches)
        {
            // Branch count plays no part in the id here, unlike in the builder for virtual fitting
            // elements.
            return ElementBuilderIds.FittingId;
        }

        /// <inheritdoc />
        protected override bool IsValidElement(TbFitting element)
        {
            // The exact inverse of the virtual-fitting check in JointTbFittingElementModelBuilder.
            return !element.IsVirtualFitting;
        }
    }
}
