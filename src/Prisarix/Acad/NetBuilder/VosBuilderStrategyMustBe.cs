/*
 * Builds under object joints: structure objects directly under the trace are removed, then each
 * main object joint is built with one shared usedJoints list.
 */
using JetBrains.Annotations;
using Prisarix.Acad.NetBuilder.VerticalStructObject;
using System.Collections.Generic;

namespace Prisarix.Acad.NetBuilder
{
	internal class VosBuilderStrategyMustBe : VosBuilderStrategyBase
	{
		public VosBuilderStrategyMustBe(
				[NotNull] IVosVertStructBuilder vertBuilder,
				[NotNull] IVosPartsFactory partsFactory)
				: base(vertBuilder, partsFactory) { }

		protected override List<IVerticalStructObjectJoint> BuildObjectJoints(
				[NotNull] ITraceVertical vertTrace)
		{
			List<IVerticalStructObjectJoint> usedJoints = new();
			CleanUpVerticalStruct(vertTrace);
			List<IJointObject> mainObjectJoints = vertTrace.GetVerticalStructMainObjectJoints();
			// With no main joints nothing is built, and Build then deletes all joint children.
			for (int i = 0; i < mainObjectJoints.Count; i++)
			{
				BuildWithObjectJoint(vertTrace, mainObjectJoints[i] as IAcadJoint, usedJoints);
			}
			return usedJoints;
		}
	}
}
