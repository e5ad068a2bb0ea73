/*
 * Chooses the layout from the pipes at the first main object joint. One thread or none builds the
 * structure directly under the trace, while two or more build one object joint per thread.
 */
using JetBrains.Annotations;
using Prisarix.Acad.NetBuilder.VerticalStructObject;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Acad.NetBuilder
{
	internal class VosBuilderStrategyIfNeed : VosBuilderStrategyBase
	{
		public VosBuilderStrategyIfNeed(
				[NotNull] IVosVertStructBuilder vertBuilder,
				[NotNull] IVosPartsFactory partsFactory)
				: base(vertBuilder, partsFactory) { }

		protected override List<IVerticalStructObjectJoint> BuildObjectJoints(
				[NotNull] ITraceVertical vertTrace)
		{
			List<IVerticalStructObjectJoint> usedJoints = new();
			List<IJointObject> mainObjectJoints = vertTrace.GetVerticalStructMainObjectJoints();
			IAcadJoint joint = null;
			if (mainObjectJoints.Count > 0)
			{
				joint = mainObjectJoints[0] as IAcadJoint;
			}
			List<AcadLevelPipe> newHPipes = new();
			if (joint != null)
			{
				newHPipes = vertTrace.HorizontalTraceResolver.GetHorizontalTracePipes(vertTrace, joint);
			}
			List<string> threadIds = newHPipes.Select(pipe => pipe.ThreadId).Distinct().ToList();
			// For example, pipes with thread ids a, a, b give two distinct ids, so object joints
			// are used. Pipes with a, a give one, so existing joints are deleted and the plain
			// layout is used.
			if (threadIds.Count <= 1)
			{
				CleanUpObjectJoints(vertTrace);
				BuildWithNoObjectJoint(vertTrace, joint);
			}
			else
			{
				CleanUpVerticalStruct(vertTrace);
				BuildWithObjectJoint(vertTrace, joint, usedJoints);
			}
			return usedJoints;
		}
	}
}
