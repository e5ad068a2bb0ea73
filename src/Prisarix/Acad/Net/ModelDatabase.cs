/*
 * Reads single data objects by table type and database id by passing the request straight to the
 * database proxy component, which must be non-null.
 */
using System;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.Utils;

namespace Prisarix.Acad.Net;

/// <summary>
/// Database access interface
/// </summary>
internal sealed class ModelDatabase : IModelDatabase
{
	private readonly IDatabaseProxyComponent _dbDatabaseProxyComponent;

	public ModelDatabase(IDatabaseProxyComponent dbDatabaseProxyComponent)
	{
		Guard.ThrowIf.Argument.IsNull(dbDatabaseProxyComponent, nameof(dbDatabaseProxyComponent));
		_dbDatabaseProxyComponent = dbDatabaseProxyComponent;
	}

	#region Implementation of IModelDatabase

	public IDataObject GetDataObject(Type table, int dbId)
	{
		return _dbDatabaseProxyComponent.GetDataObject(table, dbId);
	}

	#endregion
}
