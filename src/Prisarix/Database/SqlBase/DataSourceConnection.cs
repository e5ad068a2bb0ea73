/*
 * Wraps a DbConnection. A null connection counts as not opened, and DatabaseName then throws
 * NullReferenceException.
 */
using Prisarix.Database.SqlBase;

using System;
using System.Data.Common;

namespace Prisarix.Database.SqlBase;

public class DataSourceConnection
{
	protected DbConnection _dbConnection;
	protected DbConnection DbConnection => this._dbConnection ?? throw new NullReferenceException();
	public string DatabaseName => this.DbConnection.Database ?? string.Empty;

	public bool IsOpened()
	{
		return this._dbConnection != null;
	}
}
