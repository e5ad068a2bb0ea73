/*
 * Fills a newly created cross tube joint record from a four-branch cross item. The base fitting
 * match service creates the record, calls SetDataToNewJoint before saving it, and uses JointType
 * here to keep only cross records when it reads them from the database.
 */
using JetBrains.Annotations;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools
{
	[Component]
	public sealed class JointCrossMatchService : JointFittingMatchService<PipeJointCrossItem>, IJointElementMatchService
	{
		public JointCrossMatchService([NotNull] IDatabaseProxyComponent databaseProxyComponent)
			: base(databaseProxyComponent)
		{
		}

		protected override PipeJointType JointType => PipeJointType.Cross;

		protected override void SetDataToNewJoint([NotNull] DbTubeJoint newJoint, [NotNull] PipeJointCrossItem jointItem)
		{
			newJoint.FirstBranchAngle = jointItem.FirstAngle;
			newJoint.SecondBranchAngle = jointItem.SecondAngle;
			var branches = newJoint.Branches.GetChildren<DbPipeBranch>();
			// The record must already have exactly four branch children. Each child is bound by
			// position to the pipe at the same index in the item, so the item's branch order
			// decides which record branch gets which pipe.
			Guard.ThrowIf.Precondition.Failed(branches.Count == 4, "branches.Count == 4");
			branches[0].UtilityObject = jointItem.JointBranches.Branches[0].Pipe;
			branches[1].UtilityObject = jointItem.JointBranches.Branches[1].Pipe;
			branches[2].UtilityObject = jointItem.JointBranches.Branches[2].Pipe;
			branches[3].UtilityObject = jointItem.JointBranches.Branches[3].Pipe;
		}
	}
}
