/*
 * Matches reducer joints; the generic base class does the matching and this class supplies the
 * reducer joint type and fills newly created database joints. A reducer joins two pipes, so the
 * new joint's two branches are bound in order to the pipes of the item's first two branches.
 */
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    ///   <para>Сервис установления соответствия между переходами трубопроводов</para>
    /// </summary>
    [Component]
    public sealed class JointReducerMatchService : JointFittingMatchService<PipeJointReducerItem>, IJointElementMatchService
    {
        /// <summary>
        ///   <para>Создает экземпляр класса <see cref="JointReducerMatchService" /></para>
        /// </summary>
        public JointReducerMatchService(IDatabaseProxyComponent databaseProxyComponent)
            : base(databaseProxyComponent)
        {
        }

        /// <inheritdoc />
        protected override PipeJointType JointType => PipeJointType.Reducer;

        /// <inheritdoc />
        protected override void SetDataToNewJoint(DbTubeJoint newJoint, PipeJointReducerItem jointItem)
        {
            var branches = newJoint.Branches.GetChildren<DbPipeBranch>();
            // The database joint must have exactly two branches, or the guard throws before any
            // assignment.
            Guard.ThrowIf.Precondition.Failed(branches.Count == 2, "branches.Count == 2");
            // Branches are paired by index: database branch 0 takes model branch 0's pipe, and
            // branch 1 takes branch 1's pipe.
            branches[0].UtilityObject = jointItem.JointBranches.Branches[0].Pipe;
            branches[1].UtilityObject = jointItem.JointBranches.Branches[1].Pipe;
        }
    }
}
