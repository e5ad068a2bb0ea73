/*
 * Derives catalog facts for a cabinet device row from the kind its catalog device maps to. It also
 * compares device rows by database id, so two loaded copies of one row count as the same.
 */
namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

public static class CabinetDeviceExtensions
{
	public static CabinetDeviceKind Kind(this DbAsuCabinetDevice device)
	{
		Guard.ThrowIf.Argument.IsNull(device, nameof(device));
		return CabinetDeviceKind.OfRow(device.CatalogDevice);
	}
	public static bool TakesModules(this DbAsuCabinetDevice device)
	{
		Guard.ThrowIf.Argument.IsNull(device, nameof(device));
		return ModuleSlots.TakesModules(device.CatalogDevice, Kind(device));
	}
	public static ImmutableArray<Type> CatalogTables(this DbAsuCabinetDevice device)
	{
		Guard.ThrowIf.Argument.IsNull(device, nameof(device));
		var table = Kind(device).CatalogTable;
		// A kind with no catalog table gives an empty array rather than an array holding one null
		// entry.
		return table is null ? ImmutableArray<Type>.Empty : ImmutableArray.Create(table);
	}
}
sealed class CabinetDeviceRows : IEqualityComparer<DbAsuCabinetDevice>
{
	private CabinetDeviceRows() { }
	public static CabinetDeviceRows Instance { get; } = new();
	public bool Equals(DbAsuCabinetDevice? x, DbAsuCabinetDevice? y)
		=> ReferenceEquals(x, y) || (x is not null && y is not null && x.DbId == y.DbId);
	public int GetHashCode(DbAsuCabinetDevice obj)
	{
		Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));
		return obj.DbId;
	}
}
