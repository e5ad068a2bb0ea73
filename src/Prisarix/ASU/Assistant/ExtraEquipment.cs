using System.Collections.Immutable;

using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.Data;

namespace Prisarix.ASU.Assistant;

/// <summary>
/// An item of equipment the project adds to a block: a row of a catalogue table, and how many of it.
/// </summary>
/// <param name="Table">The catalogue table, by its code (<c>dbAsuSurgeProtector</c>)</param>
/// <param name="Record">The row itself</param>
/// <param name="Quantity">How many of it</param>
public sealed record ExtraEquipment(string Table, IDbObject Record, int Quantity)
{
	/// <summary>
	/// The row it points at: the project, the table by its code, and the row's id.
	/// </summary>
	public CatalogRef Ref => new("project", Table, Record.DbId);

	/// <summary>
	/// The position a reference points at, or none.
	/// </summary>
	public static int IndexOf(ImmutableArray<ExtraEquipment> items, CatalogRef reference)
	{
		// Linear scan: the first item the reference matches wins, so a duplicate row later in the
		// array is never reported.
		for (var index = 0; index < items.Length; index++)
		{
			if (items[index].IsOf(reference))
			{
				return index;
			}
		}

		// -1 stands for no match, so a caller must check for it before indexing.
		return -1;
	}

	/// <summary>
	/// Whether this is the row a reference points at.
	/// </summary>
	private bool IsOf(CatalogRef reference)
		=> string.Equals(reference.Source, "project", System.StringComparison.OrdinalIgnoreCase)
		   && string.Equals(reference.Table, Table, System.StringComparison.OrdinalIgnoreCase)
		   && reference.Id == Record.DbId;

	/// <summary>
	/// This item, in the wire form the tools report it in.
	/// </summary>
	public ExtraEquipmentView View()
	{
		// A table the catalogue does not know gives null, so kind is left null and the naming
		// falls back to an empty string.
		var catalogued = Catalog.CatalogTable.Named(Table);

		// The reference is written through Ref, so what the view quotes is the form IndexOf
		// matches back.
		return new ExtraEquipmentView(Ref.ToString(), catalogued?.Kind, Record.DbName ?? string.Empty, catalogued?.Naming(Record) ?? string.Empty, Quantity);
	}
}
