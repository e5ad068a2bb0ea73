/*
 * Matches tee joints; the generic base class does the matching and this class supplies the tee
 * joint type and fills newly created database joints. It copies the item's angle into the joint
 * and binds the joint's three branches, by index, to the pipes of the item's first three branches.
 */
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    ///   <para>Сервис установления соответствия между тройниками трубопроводов</para>
    /// </summary>
    [Component]
    public sealed class JointTeeMatchService : JointFittingMatchService<PipeJointTeeItem>, IJointElementMatchService
    {
        /// <summary>
        ///   <para>Создает экземпляр класса <see cref="JointTeeMatchService" /></para>
        /// </summary>
        public JointTeeMatchService(IDatabaseProxyComponent databaseProxyComponent)
            : base(databaseProxyComponent)
        {
        }

        /// <inheritdoc />
        protected override PipeJointType JointType => PipeJointType.Tee;

        /// <inheritdoc />
        protected override void SetDataToNewJoint(DbTubeJoint newJoint, PipeJointTeeItem jointItem)
        {
            // The angle is copied before the branch check, so it is already set on the joint if
            // the guard below throws.
            newJoint.MainAngle = jointItem.Angle;
            var branches = newJoint.Branches.GetChildren<DbPipeBranch>();
            // A tee's database joint must have exactly three branches; any other count throws.
            Guard.ThrowIf.Precondition.Failed(branches.Count == 3, "branches.Count == 3");
            // Branches are paired by position, so the order of the model item's branches decides
            // which pipe each database branch gets.
            branches[0].UtilityObject = jointItem.JointBranches.Branches[0].Pipe;
            branches[1].UtilityObject = jointItem.JointBranches.Branches[1].Pipe;
            branches[2].UtilityObject = jointItem.JointBranches.Branches[2].Pipe;
        }
    }
}
