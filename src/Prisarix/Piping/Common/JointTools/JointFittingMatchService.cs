/*
 * Base for match services whose stored records are tube joints of one joint type. Existing records
 * are read from the database proxy's typed source and filtered by the subclass's JointType. A new
 * record is added to that source and given a type, category, default name and auto fill.
 * SetDataToNewJoint then fills it, and the record is saved and attached to the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools
{
	public abstract class JointFittingMatchService<T> : JointElementMatchService<T, DbTubeJoint>
		where T : class, IPipeJointFittingBaseItem
	{
		[NotNull] private readonly IDatabaseProxyComponent _databaseProxyComponent;

		protected JointFittingMatchService(
			[NotNull] IDatabaseProxyComponent databaseProxyComponent)
		{
			Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
			_databaseProxyComponent = databaseProxyComponent;
		}

		protected abstract PipeJointType JointType { get; }

		protected override IReadOnlyList<DbTubeJoint> GetJointsFromDb()
		{
			return GetJointsFromDb(JointType);
		}

		private IReadOnlyList<DbTubeJoint> GetJointsFromDb(PipeJointType jointType)
		{
			var dataSource = _databaseProxyComponent.GetDb(typeof(DbTubeJoint));
			Guard.ThrowIf.Variable.IsNull(dataSource, nameof(dataSource));
			var dataTypedSource = dataSource.GetDataTypedSource(typeof(DbTubeJoint));
			Guard.ThrowIf.Variable.IsNull(dataTypedSource, nameof(dataTypedSource));
			// Records whose stored joint type differs from the requested one are dropped, so each
			// service sees only its own kind.
			return dataTypedSource.DataObjects
				.Select(o => o.Object)
				.OfType<DbTubeJoint>()
				.ToList()
				.Where(j => j.JointType == jointType)
				.ToList();
		}

		protected override void CreateNewJoint(T jointItem)
		{
			Guard.ThrowIf.Argument.IsNull(jointItem, nameof(jointItem));
			
			var dataSource = _databaseProxyComponent.GetDb(typeof(DbTubeJoint));
			Guard.ThrowIf.Variable.IsNull(dataSource, nameof(dataSource));
			var dataTypedSource = dataSource.GetDataTypedSource(typeof(DbTubeJoint));
			Guard.ThrowIf.Variable.IsNull(dataTypedSource, nameof(dataTypedSource));
			var dbObjects = dataTypedSource.AddNewDataObject();
			var newDb = dbObjects.Object as DbTubeJoint;
			Guard.ThrowIf.Variable.IsNull(newDb, "tubeJoint");

			// The type comes from the item's fitting branches, not from JointType. A created
			// record appears in later GetJointsFromDb results only when the two agree.
			newDb.JointType = jointItem.FittingBranches.PipeJointKind;
			newDb.JointCategory = jointItem.GetItemCategory();
			newDb.DbName = jointItem.DbJointDefaultName;
			newDb.AutoFill = true;
			
			// Subclass data is set before SaveObject so that it is stored with the record. DbJoint
			// is assigned last, and MatchOrCreateJoint checks it to report success.
			SetDataToNewJoint(newDb, jointItem);
			
			dbObjects.SaveObject(newDb);
			jointItem.DbJoint = newDb;
		}
	}
}
