/*
 * One planned area document: its node, parent plan index, display text and file name.
 */
namespace Prisarix.CAE.Report.AreaDocuments;

internal sealed record ReportAreaDocumentPlanItem<TRecord>
(
    ReportAreaNode<TRecord> Node,
    int? ParentIndex,
    string Text,
    string FileName
);
