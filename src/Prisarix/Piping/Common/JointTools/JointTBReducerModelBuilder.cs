/*
 * Builds joint items for Reducer objects. Every reducer is valid and always gets the reducer
 * builder id, whatever its branches are.
 */
using Prisarix.Acad;
using System;
using System.Collections.Generic;
using Prisarix.Piping.Common.Fitting;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    ///   <para>Класс определяет связи для переходов <see cref="Reducer" /></para>
    /// </summary>
    [Component]
    public sealed class JointTbReducerModelBuilder : JointTraceNodeElementModelBuilderT<Reducer>
    {
        /// <summary>
        ///   <para>Создает экземпляр класса <see cref="JointTbReducerModelBuilder" /></para>
        /// </summary>
        public JointTbReducerModelBuilder(IJointBranchResolver jointFittingBranchResolver, IAcadNetService netService)
            : base(jointFittingBranchResolver, netService)
        {
        }

        /// <inheritdoc />
        protected override Guid GetElementId(Reducer element, IReadOnlyList<PipeBranch> branches)
        {
            // Reducers found as separate objects get the same id that
            // JointTbFittingElementModelBuilder gives coaxial two-branch elements of different
            // diameters.
            return ElementBuilderIds.ReducerId;
        }

        /// <inheritdoc />
        protected override bool IsValidElement(Reducer element)
        {
            // No filtering is done; every reducer the base class finds is processed.
            return true;
        }
    }
}
