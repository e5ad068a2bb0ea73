/*
 * Builds joint items for fixtures, accepting only supports that have a database object with a
 * non-negative id. Every accepted fixture gets the fixture builder id. GetElementId uses the same
 * support test as IsValidElement and throws for any other fixture type.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    ///   <para>Класс определяет связи для арматуры <see cref="TbFixtureBase" /></para>
    /// </summary>
    [Component]
    public sealed class JointTbFixtureModelBuilder : JointTraceNodeElementModelBuilderT<TbFixtureBase>
    {
        /// <summary>
        ///   <para>Создает экземпляр класса <see cref="JointTbFixtureModelBuilder" /></para>
        /// </summary>
        public JointTbFixtureModelBuilder(IJointBranchResolver jointFittingBranchResolver, IAcadNetService netService)
            : base(jointFittingBranchResolver, netService)
        {
        }

        /// <inheritdoc />
        protected override Guid GetElementId(TbFixtureBase element, IReadOnlyList<PipeBranch> branches)
        {
            // The runtime type of the fixture's database object decides the id; a missing object
            // makes the guard throw.
            var elementDbType = element.Db?.GetType();
            Guard.ThrowIf.Variable.IsNull(elementDbType, nameof(elementDbType));
            if (PipeFixtureTypeHelper.IsSupport(element.Db!.GetType()))
            {
                return ElementBuilderIds.FixtureId;
            }

            // A fixture type that is not a support is rejected with its type's full name as the
            // message.
            throw new ArgumentException(elementDbType.FullName);
        }

        /// <inheritdoc />
        protected override bool IsValidElement(TbFixtureBase element)
        {
            // A fixture without a database object, or with a negative DbId, is skipped; DbId 0
            // still passes this check.
            if (element.Db == null || element.Db.DbId < 0)
            {
                return false;
            }

            // Only support types are turned into joint items.
            if (PipeFixtureTypeHelper.IsSupport(element.Db.GetType()))
            {
                return true;
            }

            return false;
        }
    }
}
