/*
 * Rebuilds a vertical trace's structure, either directly under the trace or under per-thread
 * object joints, and keeps the trace's up and down heights in step. Build is a template: a
 * subclass lays out the structure in BuildObjectJoints and returns the joints it used, and Build
 * then deletes every other joint child. The subclass does its layout by calling one of the CleanUp
 * methods and then BuildWithNoObjectJoint or BuildWithObjectJoint.
 */
using JetBrains.Annotations;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.NetBuilder.VerticalStructObject;
using Prisarix.Extensions;
using Prisarix.Acad;

namespace Prisarix.Acad.NetBuilder
{
	internal abstract class VosBuilderStrategyBase : IVosBuilderStrategy
	{
		private readonly IVosVertStructBuilder _verticaStructBuilder;
		private readonly IVosPartsFactory _partsFactory;

		protected VosBuilderStrategyBase(
		[NotNull] IVosVertStructBuilder vertStructBuilder,
		[NotNull] IVosPartsFactory partsFactory)
		{
			_verticaStructBuilder = vertStructBuilder;
			_partsFactory = partsFactory;
		}

		public void Build([NotNull] ITraceVertical vertTrace)
		{
			// Building first lets GetObjectJoint reuse existing joint children before the unused
			// ones are deleted.
			List<IVerticalStructObjectJoint> usedJoints = BuildObjectJoints(vertTrace);
			ClearUnusedObjectJoints(vertTrace, usedJoints);
		}

		/// <summary>
		/// Функция создает все объекты для вертикальной трассы
		/// </summary>
		/// <param name="vertTrace">Трасса содержаищее структуру</param>
		[NotNull]
		protected abstract List<IVerticalStructObjectJoint> BuildObjectJoints(
		[NotNull] ITraceVertical vertTrace);

		private void ClearUnusedObjectJoints(
		[NotNull] IAcadObject vertTrace,
		[NotNull] ICollection<IVerticalStructObjectJoint> usedJoints)
		{
			// Copied with ToList because the loop removes items from ContentList.
			List<IVerticalStructObjectJoint> unusedObjectJoints =
					vertTrace.ContentList.OfType<IVerticalStructObjectJoint>()
							.Where(joint => !usedJoints.Contains(joint)).ToList();
			foreach (IVerticalStructObjectJoint delJoint in unusedObjectJoints)
			{
				Guard.ThrowIf.Variable.IsNull(delJoint, nameof(delJoint));
				vertTrace.ContentList.Remove(delJoint);
				delJoint.Delete();
			}
		}

		protected void BuildWithNoObjectJoint(
		[NotNull] ITraceVertical vertTrace,
		[CanBeNull] IAcadJoint joint)
		{
			List<AcadLevelPipe> newHPipes = new();
			newHPipes.AddRange(vertTrace.HorizontalTraceResolver.GetHorizontalTracePipes(vertTrace, joint));
			Point3d position = joint != null
					? joint.Position
					: vertTrace.AreaPosition;
			List<string> threadIds =
					newHPipes
					.Select(pipe => pipe.ThreadId).Distinct()
					.ToList();
			// Only the first of the distinct thread ids is reported to the trace, even when the
			// pipes carry several.
			if (threadIds.Count > 0)
			{
				vertTrace.OnVerticalStructUpdate(threadIds[0]);
			}
			// The trace itself is the parent, so the segments and joints become its direct
			// children.
			_verticaStructBuilder.Build(vertTrace, vertTrace, newHPipes, position, out double upH, out double downH);
			SetResultHeight(vertTrace, upH, downH);
		}

		protected void BuildWithObjectJoint(
		[NotNull] ITraceVertical vertTrace,
		[CanBeNull] IAcadJoint joint,
		[NotNull] List<IVerticalStructObjectJoint> usedJoints)
		{
			List<AcadLevelPipe> newHPipes = new();
			Point3d position = joint != null
					? joint.Position
					: vertTrace.AreaPosition;
			// Without a joint no pipes are gathered, so the single-joint branch runs with a null
			// thread id, and GetObjectJoint then prefers a free joint whose ThreadId is null.
			if (joint != null)
			{
				newHPipes.AddRange(vertTrace.HorizontalTraceResolver.GetHorizontalTracePipes(vertTrace, joint));
			}
			List<string> threadIds =
					newHPipes
					.Select(pipe => pipe.ThreadId).Distinct()
					.ToList();
			if (threadIds.Count < 2)
			{
				string threadId = threadIds.FirstOrDefault();
				if (!string.IsNullOrEmpty(threadId))
				{
					vertTrace.OnVerticalStructUpdate(threadId);
				}
				IVerticalStructObjectJoint objectJoint = GetObjectJoint(vertTrace, threadId, usedJoints);
				_verticaStructBuilder.Build(vertTrace, objectJoint, newHPipes, position, out double upH, out double downH);
				SetResultHeight(vertTrace, upH, downH);
			}
			else
			{
				// NaN means no height yet. Only threads whose build spans a height widen the
				// range, up by max and down by min. For example, A at 2..10, B at 0..8 and C at
				// 5..5 give 0..10, because C is skipped. If every thread is flat, the trace
				// heights stay unchanged.
				double resUpHeight = double.NaN;
				double resDownHeight = double.NaN;
				foreach (string thread in threadIds)
				{
					IVerticalStructObjectJoint objectJoint = GetObjectJoint(vertTrace, thread, usedJoints);
					List<AcadLevelPipe> pipes = newHPipes.Where(pipe => pipe.ThreadId == thread).ToList();
					_verticaStructBuilder.Build(vertTrace, objectJoint, pipes, position, out double upH, out double downH);
					if (!upH.EqualsWithEpsilon(downH, 1e-5))
					{
						vertTrace.OnVerticalStructUpdate(thread);
						if (double.IsNaN(resUpHeight) || resUpHeight < upH)
						{
							resUpHeight = upH;
						}
						if (double.IsNaN(resDownHeight) || resDownHeight > downH)
						{
							resDownHeight = downH;
						}
					}
				}
				if (!double.IsNaN(resUpHeight) && !double.IsNaN(resDownHeight))
				{
					SetResultHeight(vertTrace, resUpHeight, resDownHeight);
				}
			}
		}

		/// <summary>
		/// Saves only when a height differs beyond the 1e-5 tolerance, so an unchanged rebuild does
		/// not save the trace.
		/// </summary>
		private void SetResultHeight(
		[NotNull] ITraceVertical vertTrace,
		double upH,
		double downH)
		{
			if (!vertTrace.DownHeight.EqualsWithEpsilon(downH, 1e-5) ||
					!vertTrace.UpHeight.EqualsWithEpsilon(upH, 1e-5))
			{
				vertTrace.DownHeight = downH;
				vertTrace.UpHeight = upH;
				vertTrace.SaveMe();
			}
		}

		/// <summary>
		/// Picks an unused joint child with the same ThreadId, else the first unused one, else a
		/// new joint from the parts factory added under the trace. A non-empty threadId is set on
		/// it, marking it modified if it changes. The joint is then added to usedJoints so later
		/// calls cannot take it again.
		/// </summary>
		[NotNull]
		private IVerticalStructObjectJoint GetObjectJoint(
		[NotNull] ITraceVertical vertTrace,
		[CanBeNull] string threadId,
		[NotNull] ICollection<IVerticalStructObjectJoint> usedJoints)
		{
			IEnumerable<IVerticalStructObjectJoint> children = (((IAcadObject)vertTrace).ContentList).OfType<IVerticalStructObjectJoint>();
			List<IVerticalStructObjectJoint> unusedJoints =
					children
					.Where(j => !usedJoints.Contains(j))
					.ToList();
			IVerticalStructObjectJoint result =
					unusedJoints.FirstOrDefault(j => j?.ThreadId == threadId,
					unusedJoints.FirstOrDefault());
			if (result == null)
			{
				result = _partsFactory.GetVerticalObject<IVerticalStructObjectJoint>(
						((INetObject)vertTrace).Net,
						((IAcadObject)vertTrace).AcId.paperId,
						vertTrace.VerticalStructJointType);
				((IAcadObject)vertTrace).AddChild(result);
			}
			if (!string.IsNullOrEmpty(threadId))
			{
				if (result.ThreadId != threadId)
				{
					result.Modify();
				}
				result.SetThreadId(threadId);
			}
			usedJoints.Add(result);
			return result;
		}

		/// <summary>
		/// Removes the structure objects placed directly under the trace, as BuildWithNoObjectJoint
		/// builds them.
		/// </summary>
		protected void CleanUpVerticalStruct([NotNull] ITraceVertical vertTrace)
		{
			List<IVerticalStructObject> toDelete =
					vertTrace.ContentList.OfType<IVerticalStructObject>().ToList();
			DeleteChildren(vertTrace, toDelete);
		}

		protected void CleanUpObjectJoints([NotNull] ITraceVertical vertTrace)
		{
			List<IVerticalStructObjectJoint> todelete =
					vertTrace.ContentList.OfType<IVerticalStructObjectJoint>().ToList();
			DeleteChildren(vertTrace, todelete);
		}

		private void DeleteChildren([NotNull] IAcadObject vertTrace,
		[NotNull, ItemNotNull] IEnumerable<IAcadObject> toDelete)
		{
			foreach (IAcadObject child in toDelete)
			{
				vertTrace.ContentList.Remove(child);
				child.Delete();
			}
		}
	}
}
