/*
 * Fills a branching-pipe joint from its configuration item by copying the two configured branch
 * pipes to the joint's two branches by index. JointType marks the service as handling
 * ToBranchingPipe joints.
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
    public sealed class JointBranchPipeMatchService : JointFittingMatchService<PipeJointBranchPipeItem>, IJointElementMatchService
    {
        public JointBranchPipeMatchService(IDatabaseProxyComponent databaseProxyComponent)
            : base(databaseProxyComponent)
        {
        }

        protected override PipeJointType JointType { get; } = PipeJointType.ToBranchingPipe;

        protected override void SetDataToNewJoint(DbTubeJoint newJoint, PipeJointBranchPipeItem jointItem)
        {
            var branchesList = newJoint.Branches.GetChildren<DbPipeBranch>();

            // Unlike FixtureMatchService, which switches on the configured count, this service
            // requires the joint itself to have exactly two branches.
            Guard.ThrowIf.Precondition.Failed(branchesList.Count == 2, "branches.Count == 2");

            branchesList[0].UtilityObject = jointItem.JointBranches.Branches[0].Pipe;

            branchesList[1].UtilityObject = jointItem.JointBranches.Branches[1].Pipe;
        }
    }
}
