using Prisarix.Acad;
using System;
using System.Collections.Generic;
using Prisarix.Piping.Common.Fitting;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    ///   <para>Класс определяет связи для заглушек <see cref="Gag" /></para>
    /// </summary>
    [Component]
    public sealed class JointTbGagModelBuilder : JointTraceNodeElementModelBuilderT<Gag>
    {
        /// <summary>
        ///   <para>Создает экземпляр класса <see cref="JointTbGagModelBuilder" /></para>
        /// </summary>
        public JointTbGagModelBuilder(IJointBranchResolver jointFittingBranchResolver, IAcadNetService netService)
            : base(jointFittingBranchResolver, netService)
        {
        }

        /// <inheritdoc />
        protected override Guid GetElementId(Gag element, IReadOnlyList<PipeBranch> branches)
        {
            // Every cap gets the cap id and is always accepted.
            return ElementBuilderIds.GagId;
        }

        /// <inheritdoc />
        protected override bool IsValidElement(Gag element)
        {
            return true;
        }
    }
}
