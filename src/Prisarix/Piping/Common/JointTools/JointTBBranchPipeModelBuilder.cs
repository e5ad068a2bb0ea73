using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    ///   <para>Класс определяет связи для веток <see cref="BranchPipe" /> внутри узловых элементов</para>
    /// </summary>
    [Component]
    public sealed class JointTbBranchPipeModelBuilder : JointTraceNodeElementModelBuilderT<BranchPipe>
    {
        /// <summary>
        ///   <para>Создает экземпляр класса <see cref="JointTbBranchPipeModelBuilder" /></para>
        /// </summary>
        public JointTbBranchPipeModelBuilder(IJointBranchResolver jointFittingBranchResolver, IAcadNetService netService)
            : base(jointFittingBranchResolver, netService)
        {
        }

        /// <inheritdoc />
        protected override Guid GetElementId(BranchPipe element, IReadOnlyList<PipeBranch> branches)
        {
            // Every branch pipe gets the branch-pipe id and is always accepted.
            return ElementBuilderIds.BranchPipeId;
        }

        /// <inheritdoc />
        protected override bool IsValidElement(BranchPipe element)
        {
            return true;
        }
    }
}
