/*
 * Turns the pipe branches at a fixture into fixture joint branches, under the fixture builder id,
 * with a water system chosen from the sorted branches.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools
{
	[Component]
	public sealed class JointFixtureBranchResolver : JointBranchBaseResolver, IJointBranchElementResolver
	{
		public JointFixtureBranchResolver([NotNull] IWaterSystemService systemService) : base(systemService)
		{
		}

		public Guid ResolverElementId => ElementBuilderIds.FixtureId;

		public JointBranches TryResolve(
			IReadOnlyList<IPipeBranch> branches, [NotNull] IJointModel jointModel)
		{
			Guard.ThrowIf.Argument.IsNull(jointModel, nameof(jointModel));
			Guard.ThrowIf.Argument.IsNull(branches, nameof(branches));
				
			var branchCount = branches.Count;

			// A fixture takes one or two branches, an open end or an angle. Any other count, zero
			// included, returns null, as do branches that the helper cannot sort.
			if (branchCount is < 1 or > 2) return null;

			if (!PipeOpenAngleOrDeadEnd.TryGetPipeBranches(branches, out var sortedBranches)) return null;

			Guard.ThrowIf.Variable.IsNull(sortedBranches, nameof(sortedBranches));

			return new FixtureJointBranches(sortedBranches, GetSystem(sortedBranches, jointModel));
		}
	}
}
