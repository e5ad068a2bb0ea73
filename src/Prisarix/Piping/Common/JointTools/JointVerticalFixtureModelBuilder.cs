/*
 * Vertical builder for riser fixtures. It decides which fixtures qualify, maps a fixture's
 * database type to a builder id, and finds the fixture's joint among the data joints of its parent
 * object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Piping.Common.Equipment;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.JointTools;

/// <summary>
///     Сервис для автоматического присоединения к вертикальным устройствам (опора, задвижка и т.п) на стояке
/// </summary>
[Component]
public sealed class JointVerticalFixtureModelBuilder : JointVerticalElementModelBuilder<TbVerticalPipeFixture> {
    /// <inheritdoc />
    public JointVerticalFixtureModelBuilder(IJointBranchResolver jointFittingBranchResolver, IAcadNetService netService) : base(jointFittingBranchResolver, netService) { }
    /// <inheritdoc />
    protected override Guid GetElementId(TbVerticalPipeFixture element, IReadOnlyList<PipeBranch> branches) {
        // A null DbIdType throws through the guard. DbMuff, DbGag and DbBranchPipe map to their
        // own ids, and support types map to FixtureId; any other type throws ArgumentException
        // carrying the type's full name.
        Type? elementDbType = element.DbIdType;
        Guard.ThrowIf.Variable.IsNull(elementDbType, nameof(elementDbType));

        if (elementDbType == typeof(DbMuff)) {
            return ElementBuilderIds.ReducerId;
        }

        if (elementDbType == typeof(DbGag)) {
            return ElementBuilderIds.GagId;
        }

        if (elementDbType == typeof(DbBranchPipe)) {
            return ElementBuilderIds.BranchPipeId;
        }

        if (PipeFixtureTypeHelper.IsSupport(elementDbType)) {
            return ElementBuilderIds.FixtureId;
        }

        throw new ArgumentException(elementDbType.FullName);
    }
    /// <inheritdoc />
    protected override Boolean IsValidElement(TbVerticalPipeFixture element) {
        // Gags and branch pipes are tested on DbDevice, but muffs and supports on Db. Gags, branch
        // pipes and muffs pass whatever their DbId; any other fixture needs a non-null Db with
        // DbId of 0 or more and a support type, so DbId -1 is rejected.
        if (element.DbDevice is DbGag) {
            return true;
        }

        if (element.DbDevice is DbBranchPipe) {
            return true;
        }

        if (element.Db is DbMuff) {
            return true;
        }

        if (element.Db is null || element.Db.DbId < 0) {
            return false;
        }

        if (PipeFixtureTypeHelper.IsSupport(element.Db.GetType())) {
            return true;
        }

        return false;
    }
    /// <inheritdoc />
    protected override IDataJoint? GetElementJoint(TbVerticalPipeFixture element) {
        // Returns the first data joint under the parent whose nodes include the fixture. A missing
        // parent or no such joint gives null, which makes TryProcessElement return false.
        IAcadObject? owner = element.ParentObject;
        if (owner is null) {
            return null;
        }

        return owner.GetChildren<IDataJoint>().FirstOrDefault(j => j.Nodes.Contains(element));
    }
}
