namespace Prisarix.CAE.Report.AreaDocuments;

/// <summary>
/// Chooses whether area documents are made for every node or only for non-empty ones.
/// </summary>
public enum ReportAreaDocumentScope
{
	/// <summary>
	/// Все узлы.
	/// </summary>
	AllNodes,

	/// <summary>
	/// Только непустые узлы.
	/// </summary>
	NonEmptyNodes,

	// Members the callers name beyond the ones above.
	Default
}

public enum ReportAreaRecordOrder
{
	DepthFirst,

	ByLevels
}
