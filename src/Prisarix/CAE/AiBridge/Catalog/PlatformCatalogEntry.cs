using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Data;
using Prisarix.Guard;
using static Prisarix.Guard.ThrowIf;
using System;

namespace Prisarix.CAE.AiBridge.Catalog;

/// <summary>
/// A row of a catalog database: its record and the action bringing it into the project's own
/// database.
/// </summary>
public sealed class PlatformCatalogEntry : ICatalogEntry
{
	private readonly IDataObject _dataObject;
	private readonly Func<IDataObject, IDbObject?> _bring;
	private IDbObject? _record;

	public PlatformCatalogEntry(IDataObject dataObject, Func<IDataObject, IDbObject?> bring)
	{
		Argument.IsNull(dataObject);
		Argument.IsNull(bring);

		_dataObject = dataObject;
		_bring = bring;
	}

	public int Id => _dataObject.Id;

	/// <summary>
	/// The record is looked up once and cached. A row that holds no record throws on every read.
	/// </summary>
	public IDbObject Record => _record ??=
		_dataObject.Object as IDbObject
		?? throw new InvalidOperationException($"Row {Id} holds no record of the catalog");

	public IDbObject? BringToProject() => _bring(_dataObject);
}
