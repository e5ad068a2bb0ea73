/*
 * Reports the joint database type TDb, limited to DbTubeBaseJoint types, as the selected object
 * type.
 */
using System;
using Prisarix.Data.UI;
using Prisarix.PipingDB.Fittings.Joints;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
	public class TubeJointDbIdSelector<TDb> : IObjectTypeSelector
		where TDb : DbTubeBaseJoint
	{
		#region IObjectTypeSelector Members

		public Type SelectType() =>
			typeof(TDb);

		#endregion
	}
}
