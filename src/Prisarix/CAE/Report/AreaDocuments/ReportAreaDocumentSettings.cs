/*
 * Holds the factory, naming and node scope used to build area documents, rejecting a null factory
 * or naming. RecordOrder is not stored; it is read from the factory on each access.
 */
namespace Prisarix.CAE.Report.AreaDocuments;

public sealed record ReportAreaDocumentSettings<TRecord>
{
	public ReportAreaDocumentSettings(
		IReportAreaDocumentFactory<TRecord> factory,
		IReportAreaDocumentNaming naming,
		ReportAreaDocumentScope scope = ReportAreaDocumentScope.AllNodes)
	{
		Guard.ThrowIf.Argument.IsNull(factory, nameof(factory));
		Guard.ThrowIf.Argument.IsNull(naming, nameof(naming));

		Factory = factory;
		Naming = naming;
		Scope = scope;
	}

	public IReportAreaDocumentFactory<TRecord> Factory { get; }

	public IReportAreaDocumentNaming Naming { get; }

	public ReportAreaDocumentScope Scope { get; }

	public ReportAreaRecordOrder RecordOrder => Factory.RecordOrder;
}
