using System.Collections.Immutable;

using Prisarix.ASU.Assistant.Catalog;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Data;

namespace Prisarix.ASU.Assistant;

/// <summary>
/// The cables a schematic line can run, shared by the tools that list them and that add a line, so the
/// reference quoted by one is one that works in the other.
/// </summary>
public static class LineCables
{
	/// <summary>
	/// The tables a schematic line's cable is taken from.
	/// </summary>
	private static readonly ImmutableArray<CatalogTable> Tables = CatalogTable.OfKind("cable");

	/// <summary>
	/// The cable a reference points at, in the catalogue or in the project.
	/// </summary>
	/// <exception cref="ToolFailure">Unknown reference, or one a line cannot take</exception>
	public static CatalogRecord Find(ICatalog catalog, string reference)
	{
		Guard.ThrowIf.Argument.IsNull(catalog);
		Guard.ThrowIf.Argument.IsNull(reference);

		// Tables limits the search to cable tables, so a reference to any other kind fails here
		// rather than in the tool that adds the line.
		return CatalogRecords.Find(catalog, reference, Tables);
	}

	/// <summary>
	/// How a cable is named where the report names things by their reference and their name.
	/// </summary>
	public static string Describe(IDbObject cable)
	{
		Guard.ThrowIf.Argument.IsNull(cable);

		// The reference always uses the first cable table, whichever table the cable came from;
		// TrimEnd drops the trailing space when the name is empty.
		return $"{new CatalogRef("project", Tables[0].Name, cable.DbId)} {cable.DbName}".TrimEnd();
	}
}
