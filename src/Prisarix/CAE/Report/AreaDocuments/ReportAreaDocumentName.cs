namespace Prisarix.CAE.Report.AreaDocuments;

/// <summary>
/// Имя области. Имя используется в дереве решения для документа и для
/// имени файла.
/// </summary>
public readonly record struct ReportAreaDocumentName
(
    string Text,
    string FileName
);
