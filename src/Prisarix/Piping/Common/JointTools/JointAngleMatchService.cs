/*
 * Fills an angle joint from its configuration item. The configured angle becomes the joint's main
 * angle, and the two configured branch pipes are copied to the joint's two branches by index.
 */
namespace Prisarix.Piping.Common.JointTools
{
    using Utils;
    using JointTools.ConfigModel;
    using CAE.Db.DatabaseProxyComponent;
    using Prisarix.PipingDB.Fittings;
    using Prisarix.PipingDB.Fittings.Joints;
    using Prisarix.WS.DbObjects;

    [Component]
    public sealed class JointAngleMatchService : JointFittingMatchService<PipeJointAngleItem>, IJointElementMatchService
    {
        public JointAngleMatchService(IDatabaseProxyComponent databaseProxyComponent)
            : base(databaseProxyComponent)
        {
        }

        /// <summary>
        /// Marks this service as handling Angle joints.
        /// </summary>
        protected override PipeJointType JointType { get; } = PipeJointType.Angle;

        protected override void SetDataToNewJoint(DbTubeJoint newJoint, PipeJointAngleItem jointItem)
        {
            newJoint.MainAngle = jointItem.Angle;

            var branchesList = newJoint.Branches.GetChildren<DbPipeBranch>();

            // The joint must have exactly two branches. The configured branches are indexed 0 and
            // 1 without a check, so they must also number at least two.
            Guard.ThrowIf.Precondition.Failed(branchesList.Count == 2, "branches.Count == 2");

            branchesList[0].UtilityObject = jointItem.JointBranches.Branches[0].Pipe;

            branchesList[1].UtilityObject = jointItem.JointBranches.Branches[1].Pipe;
        }
    }
}
