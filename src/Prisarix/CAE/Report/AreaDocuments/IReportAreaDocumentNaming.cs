namespace Prisarix.CAE.Report.AreaDocuments;

using Prisarix.Studio.Solution;

/// <summary>
/// Формирует имя дочернего документа по имени документа-родителя.
/// </summary>
public interface IReportAreaDocumentNaming
{
	/// <summary>
	/// Builds the child document name from its own name and its parent's name.
	/// </summary>
	string Compose(string ownFileName, string parentFileName);
}
