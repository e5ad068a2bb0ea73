/*
 * Options for an export: the target folder and file name, and two flags that both default to true.
 * AcadWordWriteData adds a template path.
 */
namespace Prisarix.ReportGenerator.Data;

public class AcadTableWriteData
{
	public string? FolderName { get; init; }
	public string? FileName { get; init; }
	public bool IsUserLocationSelect { get; init; } = true;
	public bool IsOpenDocumentAfterCreation { get; init; } = true;
}


public sealed class AcadWordWriteData : AcadTableWriteData
{
	public string? TemplatePath { get; init; }
}
