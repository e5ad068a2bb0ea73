namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
///     Подпись листа в его угловом штампе: лист и всего листов, а на первом и название
///     чертежа.
/// </summary>
public sealed record SheetStamp(int Number, int Count, string Document);
