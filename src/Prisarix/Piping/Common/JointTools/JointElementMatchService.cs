/*
 * Matches joint items of one type in a joint model against stored joint records, and creates a
 * record where an item demands it. Subclasses supply the stored list, record creation and
 * per-record data. MatchJoints loads the list once and reuses it for every item, while the public
 * MatchOrCreateJoint reloads it on each call.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools
{
	public abstract partial class JointElementMatchService<T, TDb> where TDb: DbTubeBaseJoint where T: class, IPipeJointBaseItemT<TDb>
	{
		[NotNull] protected abstract IReadOnlyList<TDb> GetJointsFromDb();
		protected abstract void CreateNewJoint([NotNull] T jointItem);
		protected abstract void SetDataToNewJoint([NotNull] TDb newJoint, [NotNull] T jointItem);

		public void MatchJoints([NotNull] IJointModel jointModel)
		{
			Guard.ThrowIf.Argument.IsNull(jointModel, nameof(jointModel));
			var elementInfos = jointModel.GetRoot().GetChildrenRecursively<T>();
			var joints = GetJointsFromDb();
			foreach (var element in elementInfos)
			{
				if (element.IsForcedCreationDbJoint)
				{
					MatchOrCreateJoint(element, joints);
				}
				else
				{
					Match(element, joints);
				}
			}
		}

		public bool MatchOrCreateJoint(IPipeJointBaseItem jointItem)
		{
			Guard.ThrowIf.Argument.IsNull(jointItem, nameof(jointItem));
			// An item of another type is not handled here, and false tells the caller so.
			if (!(jointItem is T itemT)) return false;

			var joints = GetJointsFromDb();
			return MatchOrCreateJoint(itemT, joints);
		}
		
		private bool MatchOrCreateJoint(T itemT, IReadOnlyList<TDb> dbJoints)
		{
			Match(itemT, dbJoints);
			// A record is created only when Match left DbJoint unset. The result then reports
			// whether CreateNewJoint set it.
			if (itemT.DbJoint != null) return true;

			CreateNewJoint(itemT);
			return itemT.DbJoint != null;
		}
	}
}
