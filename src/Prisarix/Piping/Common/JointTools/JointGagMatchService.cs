/*
 * Matches gag joints; the generic base class does the matching and this class only supplies the
 * gag joint type and fills newly created database joints. A gag has a single branch, so the new
 * joint's one branch is bound to the pipe of the item's first branch.
 */
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    ///   <para>Сервис установления соответствия между заглушками трубопроводов</para>
    /// </summary>
    [Component]
    public sealed class JointGagMatchService : JointFittingMatchService<PipeJointGagItem>, IJointElementMatchService
    {
        /// <summary>
        ///   <para>Создает экземпляр класса <see cref="JointGagMatchService" /></para>
        /// </summary>
        public JointGagMatchService(IDatabaseProxyComponent databaseProxyComponent)
            : base(databaseProxyComponent)
        {
        }

        /// <inheritdoc />
        protected override PipeJointType JointType => PipeJointType.Gag;

        /// <inheritdoc />
        protected override void SetDataToNewJoint(DbTubeJoint newJoint, PipeJointGagItem jointItem)
        {
            // The database joint must have exactly one branch; otherwise the guard throws before
            // anything is assigned.
            var branches = newJoint.Branches.GetChildren<DbPipeBranch>();
            Guard.ThrowIf.Precondition.Failed(branches.Count == 1, "branches.Count == 1");
            // Binds the database branch to the pipe found for the model item's first branch.
            branches[0].UtilityObject = jointItem.JointBranches.Branches[0].Pipe;
        }
    }
}
