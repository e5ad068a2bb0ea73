using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.PipingDB.Fittings.Joints;

namespace Prisarix.Piping.Common.JointTools
{
	public abstract partial class JointElementMatchService<T, TDb>
	{
		/// <summary>
		/// Binds the item to the first catalogue joint record it matches (<see cref="IPipeJointBaseItemT{T}.IsMatch"/>),
		/// in the order the records are listed; the item is left without a record when none matches.
		/// </summary>
		protected void Match([NotNull] T jointItem, [NotNull] IReadOnlyList<TDb> dbJoints)
		{
			foreach (var dbJoint in dbJoints)
			{
				if (dbJoint != null && jointItem.IsMatch(dbJoint))
				{
					jointItem.DbJoint = dbJoint;
					return;
				}
			}

			jointItem.DbJoint = null;
		}
	}
}
