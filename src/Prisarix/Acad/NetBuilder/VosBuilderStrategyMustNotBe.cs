/*
 * Deletes every joint child and builds the structure directly under the trace, at the first main
 * object joint or at the area position when there is none.
 */
using JetBrains.Annotations;
using Prisarix.Acad.NetBuilder.VerticalStructObject;
using System.Collections.Generic;

namespace Prisarix.Acad.NetBuilder
{
	internal class VosBuilderStrategyMustNotBe : VosBuilderStrategyBase
	{
		public VosBuilderStrategyMustNotBe(
		[NotNull] IVosVertStructBuilder vertBuilder,
		[NotNull] IVosPartsFactory partsFactory)
				: base(vertBuilder, partsFactory) { }

		protected override List<IVerticalStructObjectJoint> BuildObjectJoints(
			[NotNull] ITraceVertical vertTrace)
		{

			List<IJointObject> mainObjectJoints = vertTrace.GetVerticalStructMainObjectJoints();
			IAcadJoint joint = null;
			if (mainObjectJoints.Count > 0)
			{
				joint = mainObjectJoints[0] as IAcadJoint;
			}
			CleanUpObjectJoints(vertTrace);
			BuildWithNoObjectJoint(vertTrace, joint);
			// The empty list tells Build that no joint is in use.
			return new List<IVerticalStructObjectJoint>();
		}
	}
}
