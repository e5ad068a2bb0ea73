/*
 * Fills a biplanar cross joint from its configuration item. The three configured angles go to the
 * joint's first, second and third branch angles, and the four configured branch pipes are copied
 * to the joint's four branches by index.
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
    public sealed class JointBiplanarCrossMatchService : JointFittingMatchService<PipeJointBiplanarCrossItem>, IJointElementMatchService
    {
        public JointBiplanarCrossMatchService(IDatabaseProxyComponent databaseProxyComponent)
            : base(databaseProxyComponent)
        {
        }

        protected override PipeJointType JointType { get; } = PipeJointType.BiplanarCross;

        protected override void SetDataToNewJoint(DbTubeJoint newJoint, PipeJointBiplanarCrossItem jointItem)
        {
            newJoint.FirstBranchAngle = jointItem.FirstAngle;

            newJoint.SecondBranchAngle = jointItem.SecondAngle;

            newJoint.ThirdBranchAngle = jointItem.ThirdAngle;

            var branchesList = newJoint.Branches.GetChildren<DbPipeBranch>();

            // The joint's branch count is checked before any pipe is copied, so a mismatch fails
            // here rather than part-way through. The configured branches are indexed 0 to 3
            // without a check.
            Guard.ThrowIf.Precondition.Failed(branchesList.Count == 4, "branches.Count == 4");

            branchesList[0].UtilityObject = jointItem.JointBranches.Branches[0].Pipe;

            branchesList[1].UtilityObject = jointItem.JointBranches.Branches[1].Pipe;

            branchesList[2].UtilityObject = jointItem.JointBranches.Branches[2].Pipe;

            branchesList[3].UtilityObject = jointItem.JointBranches.Branches[3].Pipe;
        }
    }
}
