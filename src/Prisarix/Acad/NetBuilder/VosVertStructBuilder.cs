/*
 * Builds the segments and joints of one vertical structure under a parent, which is either the
 * trace or an object joint. Build sorts the pipes, gets levels from the level data provider, then
 * walks the levels creating a joint for each and segments between them. It then deletes structure
 * children not marked as used and rewrites the parent's child order. The parent is saved only when
 * one of these steps set the modify flag, and the pipe level range is returned as the up and down
 * heights.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.NetBuilder.VerticalStructObject;
using Prisarix.Acad.Objects;
using JetBrains.Annotations;
using Prisarix.Common.Nets;
using Prisarix.Utils.Point3d;
using Prisarix.Studio;
using Prisarix.Extensions;
using Prisarix.Acad;

namespace Prisarix.Acad.NetBuilder
{
	internal sealed class VosVertStructBuilder : IVosVertStructBuilder
	{
		private readonly IVosVertStructPartCreator _partCreator;
		private readonly IVosBuilderHLevelDataProvider _levelDataProvider;
		private readonly IRemainingSegmentsProvider _remainingSegmentsProvider;

		public VosVertStructBuilder(
				[NotNull] IVosVertStructPartCreator partCreator,
				[NotNull] IVosBuilderHLevelDataProvider levelDataProvider,
				[NotNull] IRemainingSegmentsProvider remainingSegmentsProvider)
		{
			Guard.ThrowIf.Argument.IsNull(remainingSegmentsProvider, nameof(remainingSegmentsProvider));
			Guard.ThrowIf.Argument.IsNull(levelDataProvider, nameof(levelDataProvider));
			Guard.ThrowIf.Argument.IsNull(partCreator, nameof(partCreator));
			_partCreator = partCreator;
			_levelDataProvider = levelDataProvider;
			_remainingSegmentsProvider = remainingSegmentsProvider;
		}

		public void Build(
				[NotNull] ITraceVertical vertTrace,
				[NotNull] IAcadObject parent,
				[NotNull] IEnumerable<AcadLevelPipe> hPipesIn,
				Point3d position,
				out double upH,
				out double downH)
		{
			// Copied so that sorting does not reorder the caller's collection.
			List<AcadLevelPipe> hPipes = new List<AcadLevelPipe>(hPipesIn);
			CollectionUtills.InsertionSort(hPipes);
			VosHLevelData vsData = _levelDataProvider.GetHLevels(vertTrace, parent, hPipes);
			vsData.Position = position;
			// The first pipe after sorting decides the thread id given to every segment; it stays
			// empty when there are no pipes.
			string threadId = string.Empty;
			if (hPipes.Count > 0)
			{
				threadId = hPipes[0].ThreadId;
			}

			BuildVerticalStructure(vertTrace, parent, vsData, threadId);
			// SetChildrens then rebuilds the child list from OrderedStruct and the non-structure
			// children only.
			DeleteExtraObjects(parent, vsData);
			SetChildrens(parent, vsData);
			if (vsData.IsModify)
			{
				parent.Save();
			}
			GetVerticalSize(vsData.Pipes, out downH, out upH);
		}

		private void BuildVerticalStructure(
				[NotNull] ITraceVertical vertTrace,
				[NotNull] IAcadObject parent,
				[NotNull] VosHLevelData vsData,
				[CanBeNull] string threadId)
		{
			AcadHeightLevel lowerLevel = null;
			IJointObject lowerVsJoint = null;
			IVerticalStructSegment lastCreatedSegment = null;
			IVerticalStructSegment lastNonCuttingSegment = null;
			List<IAcadTrace> commonTraces = vsData.Traces;
			IReadOnlyList<double> linkupHeights = _partCreator.GetLinkupHeights(vertTrace, vsData);
			IReadOnlyList<IVerticalStructSegment> remainingSegments = _remainingSegmentsProvider.GetRemainingSegments(parent, vsData.HLevels);
			// A segment joins the previous level to the current one, except above a level marked
			// IsUpperObjectJoint. For example, levels L0, L1, L2 give joints J0, J1, J2 and
			// segments L0–L1 and L1–L2; if L1 is an upper object joint, only L0–L1 is made.
			foreach (AcadHeightLevel currentLevel in vsData.HLevels)
			{
				IVerticalStructSegment vsSegment = null;
				bool canCreateSegment = lowerLevel != null && lowerVsJoint != null;
				if (canCreateSegment && !lowerLevel.IsUpperObjectJoint)
				{
					// remainingSegments must hold one entry per level, at the same index as in
					// HLevels.
					IVerticalStructSegment remainedSegment = remainingSegments[vsData.HLevels.IndexOf(lowerLevel)];
					vsSegment = _partCreator.CreateSegment(vertTrace, parent, vsData, lowerLevel, currentLevel, lastNonCuttingSegment, remainedSegment);
					vsSegment.InitializeWith(commonTraces, threadId);
					lastCreatedSegment = vsSegment;
					// Cutting segments are skipped here, so lastNonCuttingSegment is the nearest
					// earlier segment that is not a cutting segment.
					if (!(vsSegment is IVerticalStructCuttingSegment))
					{
						lastNonCuttingSegment = vsSegment;
					}
				}
				IDataJoint vsJoint = _partCreator.CreateJoint(vertTrace, parent, vsData, currentLevel);
				// A linkup is added only to a joint with no nodes yet, and never at an upper
				// object joint level.
				if (((INode)vsJoint).Nodes.Count == 0 && !currentLevel.IsUpperObjectJoint)
				{
					_partCreator.AddLinkupToJoint(vsJoint, vertTrace, parent, vsData, currentLevel, linkupHeights);
				}
				if (vsSegment != null)
				{
					lastCreatedSegment.Nodes.Add((INode)lowerVsJoint);
					lastCreatedSegment.Nodes.Add((INode)vsJoint);
				}
				lowerVsJoint = vsJoint;
				lowerLevel = currentLevel;
			}
		}

		private void GetVerticalSize(
				[NotNull] IReadOnlyCollection<AcadLevelPipe> pipes,
				out double lowHeight,
				out double upHeight)
		{
			// With no pipes both heights are 0.
			upHeight = pipes.Any() ? pipes.Max(pipe => pipe.Level) : 0;
			lowHeight = pipes.Any() ? pipes.Min(pipe => pipe.Level) : 0;
		}

		private void DeleteExtraObjects(
				[NotNull] IAcadObject parent, [NotNull] VosHLevelData vsData)
		{
			List<IVerticalStructObject> toDelete = parent.ContentList.OfType<IVerticalStructObject>()
					.Where(vObj => !vsData.UsedObjects.Contains(vObj)).ToList();
			if (toDelete.Count > 0)
			{
				vsData.Modify();
			}
			foreach (IVerticalStructObject child in toDelete)
			{
				((IAcadObject)child).Delete();
			}
		}

		private void SetChildrens([NotNull] IAcadObject container, [NotNull] VosHLevelData vsData)
		{
			List<IAcadObject> obsolete = container.ContentList.Where(x => !(x is IVerticalStructObject));
			// Union keeps the built order first, appends the other children and drops duplicates.
			// The list is written back only if it differs from the current one.
			List<IAcadObject> acadObjects = vsData.OrderedStruct.Union(obsolete).ToList();
			if (!acadObjects.EqualsCollection(container.ContentList))
			{
				vsData.Modify();
				container.ContentList.SetData(acadObjects);
			}
			vsData.OrderedStruct.ForEach(child => child.SaveMe());
		}
	}
}
