using System;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.Data;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.ASU.AiBridge.Catalog;

/// <summary>
/// A row found in a database of the ASU catalog; its record is read on first use.
/// </summary>
public sealed class PlatformCatalogEntry : ICatalogEntry
{
	private readonly IDataObject _dataObject;
	private readonly Func<IDataObject, IDbObject?> _bring;
	private IDbObject? _record;

	/// <summary>The entry of the row <paramref name="dataObject"/>, brought into the project by <paramref name="bring"/>.</summary>
	public PlatformCatalogEntry(IDataObject dataObject, Func<IDataObject, IDbObject?> bring)
	{
		Argument.IsNull(dataObject);
		Argument.IsNull(bring);
		_dataObject = dataObject;
		_bring = bring;
	}

	/// <inheritdoc />
	public int Id => _dataObject.Id;

	/// <inheritdoc />
	public IDbObject Record => _record ??=
		_dataObject.Object as IDbObject
		?? throw new InvalidOperationException($"Row {Id} holds no record of the catalog");

	/// <inheritdoc />
	public IDbObject BringToProject() =>
		_bring(_dataObject) ?? throw new InvalidOperationException($"Row {Id} could not be brought into the project");
}
