/*
 * Turns the net nodes of one element type into joints of a joint model. For each node that passes
 * IsValidElement, the subclass collects the pipe branches meeting it. The branches are sorted and
 * passed with an element id to the branch resolver, and a resolved joint is added to the model
 * root. If no usable branches are found or resolution fails, an auto-oriented element has its
 * branch gaps reset to zero and is told that classification failed. Protected helpers build
 * branches from trace threads that touch the joint point, and look through connected traces when a
 * trace has no drawable length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Studio;
using Prisarix.Utils;
using Point3d = Prisarix.Utils.Point3d.Point3d;

namespace Prisarix.Piping.Common.JointTools
{
	public abstract class JointElementModelBuilderT<T> : IJointElementModelBuilder where T: class, IAutoOrientedObject
	{
		
		private readonly IJointBranchResolver _jointBranchResolver;
		/// <summary>
		/// This may be null; the connected-trace search in GetTraceBranch is then skipped.
		/// </summary>
		private readonly IAcadNetService _netService;
		protected abstract Boolean IsValidElement([NotNull] T element);

		protected JointElementModelBuilderT(
			[NotNull] IJointBranchResolver jointBranchResolver, [CanBeNull] IAcadNetService netService)
		{
			Guard.ThrowIf.Argument.IsNull(jointBranchResolver, nameof(jointBranchResolver));

			_jointBranchResolver = jointBranchResolver;
			_netService = netService;
		}

		[NotNull] protected abstract Guid GetElementId(
			[NotNull] T element, IReadOnlyList<PipeBranch> branches);
		
		public void ProcessNet([NotNull] IAcadNet net, [NotNull] IJointModel jointModel)
		{
			Guard.ThrowIf.Argument.IsNull(jointModel, nameof(jointModel));
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
			var verticalElements = net.GetNodes<T>();
			foreach (var element in verticalElements)
			{
				if (IsValidElement(element))
					ProcessVerticalElement(element, jointModel);
			}
		}

		private void ProcessVerticalElement(
			[NotNull] T verticalElement, [NotNull] IJointModel jointModel)
		{
			if (!TryProcessElement(verticalElement, out var branches)) return;

			TryAddJoint(branches, jointModel, verticalElement);
		}

		private void TryAddJoint(IReadOnlyCollection<PipeBranch> branches, [NotNull] IJointModel jointModel,
			T element)
		{
			// An empty list, or a list with a null entry, counts as unknown. The element is then
			// reported with no branches, so no gaps are reset.
			if (branches.Count > 0 && !branches.Contains(null))
			{
				var sortedBranches = branches.ToList();
				
				// Branches are ordered by direction Z with an epsilon tolerance, then by flow
				// direction, so the resolver sees a fixed order. For example, a branch with Z = -1
				// comes before a horizontal one with Z = 0, and two horizontal branches are
				// ordered by flow direction.
				sortedBranches.InsertionSort((first, second) =>
				{
					var compareZ = first.Direction.Z.CompareWithEpsilon(second.Direction.Z);
					return compareZ != 0 ? compareZ : first.FlowDirection.CompareTo(second.FlowDirection);
				});

				var newJoint = _jointBranchResolver.TryResolve(
					GetElementId(element, sortedBranches), sortedBranches, jointModel);
				if (newJoint != null)
				{
					jointModel.GetRoot().AddJoint(newJoint, element);
				}
				else
				{
					ProcessUnknownElement(element, sortedBranches);
				}
			}
			else
			{
				ProcessUnknownElement(element, Array.Empty<PipeBranch>());
			}
		}

		protected abstract bool TryProcessElement(
			[NotNull] T element, out List<PipeBranch> branches);

		private static void ProcessUnknownElement([NotNull] T element, 
			[NotNull] IReadOnlyList<PipeBranch> sortedBranches)
		{
			// When IsAutoOriented is false the element is left untouched, gaps included.
			if (element.IsAutoOriented == false) return;

			foreach (var sortedBranch in sortedBranches)
			{
				sortedBranch.SetGap(0);
			}

			element.OnClassificationFailed();
		}

		protected PipeBranchResult GetTraceBranch(
			[NotNull] ITraceSegment traceSegment, Point3d jointPosition,
			List<IAcadObject> jointTraces)
		{
			Guard.ThrowIf.Argument.IsNull(traceSegment, nameof(traceSegment));

			// Only a segment whose real trace is a TbTrace yields branches; any other kind returns
			// null.
			if (!(traceSegment.RealTrace is TbTrace trace)) return null;

			return GetTraceBranch(trace, jointPosition, jointTraces);
		}

		protected PipeBranchResult GetTraceBranch(
			[NotNull] TbTrace trace, Point3d jointPosition,
			List<IAcadObject> jointTraces)
		{
			var pipeBranch = GetTraceBranch(trace, jointPosition, out var emptyTraceGraphic);
			if (pipeBranch != null) return pipeBranch;
			
			// A trace with no segment of nonzero length can still link pipes, so its connected
			// traces are searched instead, but only when a net service was given.
			if (emptyTraceGraphic && _netService != null)
			{
				var connectedTraces = _netService.GetConnectedTraces(trace);
				foreach (var connectedTrace in connectedTraces.OfType<TbTrace>())
				{
					// jointTraces is shared by the caller for one joint and records the traces
					// already taken, so a connected trace is never counted twice. Only one level
					// is followed, because the private overload does not search further.
					if (jointTraces.Contains(connectedTrace))
					{
						continue;
					}

					jointTraces.Add(connectedTrace);
					var connectedBranch = GetTraceBranch(connectedTrace, jointPosition, out _);
					if (connectedBranch == null) continue;

					// Branches from several connected traces are merged into the first result
					// found.
					if (pipeBranch == null)
						pipeBranch = connectedBranch;
					else
						pipeBranch.AddBranches(connectedBranch);
				}
			}

			return pipeBranch;
		}
		
		/// <summary>
		/// Scans threads in order and returns the branches of the first thread that has a segment
		/// starting or ending at the joint point. Zero-length segments are ignored. A touching
		/// thread with no database object or with an empty reference makes the whole trace return
		/// null.
		/// </summary>
		private PipeBranchResult GetTraceBranch(
			[NotNull] TbTrace trace, Point3d jointPosition,
			out bool emptyTraceGraphic)
		{
			Guard.ThrowIf.Argument.IsNull(trace, nameof(trace));

			var threads = trace.Threads;

			emptyTraceGraphic = false;

			PipeBranchResult current = null;
			var orientation = trace.Orientation;
			foreach (var thread in threads)
			{
				var geomSegments = thread.GeomSegments;

				var segmentIsEmpty = true;
				foreach (var segment in geomSegments)
				{
					if (segment.EndPoint == segment.StartPoint) continue;

					segmentIsEmpty = false;
					
					if (segment.StartPoint == jointPosition)
					{
						if (thread.Db == null || thread.IsEmptyDbRef())
							return null;
						
						// A segment that starts at the joint flows out, unless the trace is
						// oriented backward, in which case it flows in. The end-side branch below
						// swaps end and start, so every branch runs from the joint point outward.
						var flowDirection = orientation == Prisarix.Acad.Orientation.Backward
							? PipeBranchFlowDirection.In
							: PipeBranchFlowDirection.Out;
						current = PipeBranchResult.AddBranch(current, new PipeBranch(
							thread.Db, segment.StartPoint, segment.EndPoint, thread, flowDirection));
					}

					if (segment.EndPoint != jointPosition) continue;

					if (thread.Db == null || thread.IsEmptyDbRef())
						return null;
					var pipeBranchFlowDirection = orientation == Prisarix.Acad.Orientation.Backward
						? PipeBranchFlowDirection.Out
						: PipeBranchFlowDirection.In;
					current = PipeBranchResult.AddBranch(
						current, new PipeBranch(
							thread.Db, segment.EndPoint, segment.StartPoint, thread, pipeBranchFlowDirection));
				}
				
				// Later threads are scanned only when this thread touched the joint nowhere.
				if(current != null) return current;

				if (segmentIsEmpty)
				{
					// This flag stays set even if a later thread is scanned, and it tells the
					// caller to try connected traces.
					emptyTraceGraphic = true;
				}
			}

			return null;
		}
	}
}
