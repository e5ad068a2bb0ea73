/*
 * Rebuilds a vertical trace: it picks the strategy named by the trace's required joint behaviour,
 * runs it and saves the net's modified objects. Segment numbering and title updates run in
 * finally, so they happen even when the build throws.
 */
using Prisarix.Acad.NetBuilder.VerticalStructObject;
using JetBrains.Annotations;
using System.Collections.Generic;

namespace Prisarix.Acad.NetBuilder
{
	internal class VosVerticalBuilder : IVerticalStructBuilder
	{
		private readonly IVosBuilderStrategyFactory _strategyFactory;

		internal VosVerticalBuilder([NotNull] IVosBuilderStrategyFactory strategyFactory)
		{
			_strategyFactory = strategyFactory;
		}

		public void DoUpdateStructure(ITraceVertical vertTrace)
		{
			if (vertTrace == null)
			{
				return;
			}
			try
			{
				IVosBuilderStrategy strategy = _strategyFactory.GetStrategy(vertTrace.VerticalStructJointRequired);
				strategy.Build(vertTrace);
				vertTrace.Net.ModelObjects.SaveMeModifiedObjects();
			}
			finally
			{
				NumberSegmentIds(vertTrace);
				UpdateTitle(vertTrace);
			}
		}

		private void NumberSegmentIds(ITraceVertical vertTrace)
		{
			// Segments are numbered 0, 1, 2… in the order the recursive child search returns them.
			List<ITraceSegment> allSegments = vertTrace.GetChildrenRecursively<ITraceSegment>();
			for (int i = 0; i < allSegments.Count; i++)
			{
				allSegments[i].SegmentId = i;
			}
		}

		/// <summary>
		/// Works depth first, updating an object's title before its children's; null children are
		/// skipped.
		/// </summary>
		private void UpdateTitle(IAcadObject vertTrace)
		{
			if (vertTrace is IUpdateTitleName updateTitleName)
			{
				updateTitleName.UpdateTitleName();
			}
			foreach (IAcadObject child in vertTrace.ContentList)
			{
				if (child != null)
				{
					UpdateTitle(child);
				}
			}
		}
	}
}
