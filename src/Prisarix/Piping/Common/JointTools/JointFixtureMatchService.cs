/*
 * Base for match services whose stored records are fixture joints. Unlike the tube joint service,
 * it reads every fixture joint record from the database proxy with no type filter. A new record
 * takes its type, category, default name and auto fill from the item. Its connection method comes
 * from the branch count. Subclass data and then the item's fixture are set before the record is
 * saved and attached to the item.
 */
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
	public abstract class JointFixtureMatchService<T> : JointElementMatchService<T, DbFixtureJoint> where T
		: class, IPipeJointFixtureBaseItem
	{
		[NotNull] private readonly IDatabaseProxyComponent _databaseProxyComponent;

		protected JointFixtureMatchService(
			[NotNull] IDatabaseProxyComponent databaseProxyComponent)
		{
			Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
			
			_databaseProxyComponent = databaseProxyComponent;
		}

		protected override IReadOnlyList<DbFixtureJoint> GetJointsFromDb()
		{
			return GetJointsFromDbInternal();
		}

		private IReadOnlyList<DbFixtureJoint> GetJointsFromDbInternal()
		{
			var dataSource = _databaseProxyComponent.GetDb(typeof(DbFixtureJoint));
			Guard.ThrowIf.Variable.IsNull(dataSource, nameof(dataSource));
			var dataTypedSource = dataSource.GetDataTypedSource(typeof(DbFixtureJoint));
			Guard.ThrowIf.Variable.IsNull(dataTypedSource, nameof(dataTypedSource));
			return dataTypedSource.DataObjects
				.Select(o => o.Object)
				.OfType<DbFixtureJoint>()
				.ToList();
		}

		protected override void CreateNewJoint(T jointItem)
		{
			Guard.ThrowIf.Argument.IsNull(jointItem, nameof(jointItem));
			
			var dataSource = _databaseProxyComponent.GetDb(typeof(DbFixtureJoint));
			Guard.ThrowIf.Variable.IsNull(dataSource, nameof(dataSource));
			var dataTypedSource = dataSource.GetDataTypedSource(typeof(DbFixtureJoint));
			Guard.ThrowIf.Variable.IsNull(dataTypedSource, nameof(dataTypedSource));
			var dbObjects = dataTypedSource.AddNewDataObject();
			var newDb = dbObjects.Object as DbFixtureJoint;
			Guard.ThrowIf.Variable.IsNull(newDb, "tubeJoint");

			newDb.JointType = jointItem.JointType;
			newDb.JointCategory = jointItem.GetItemCategory();
			newDb.DbName = jointItem.DbJointDefaultName;
			newDb.AutoFill = true;
			// One branch gives an open connection and two give an angle; for example, a fixture
			// reached by a single pipe gets Openned. Any other count throws before subclass data
			// is set or anything is saved.
			switch (jointItem.Branches.Branches.Count)
			{
				case 1:
					newDb.ConnectionMethod = ConnectionMethodType.Openned;
					break;
				case 2:
					newDb.ConnectionMethod = ConnectionMethodType.Angle;
					break;
				default:
					throw new System.ArgumentOutOfRangeException();
			}
			
			SetDataToNewJoint(newDb, jointItem);
			// This is assigned after SetDataToNewJoint, so it replaces any fixture value the
			// subclass set.
			newDb.Fixture = jointItem.ItemDbFixture;
			dbObjects.SaveObject(newDb);
			// DbJoint is assigned only after saving, and MatchOrCreateJoint reads it to report
			// success.
			jointItem.DbJoint = newDb;
		}
	}
}
