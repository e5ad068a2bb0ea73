/*
 * Contract for export dialogs: choosing Word or Excel paths, checking templates, opening the
 * result.
 */
namespace Prisarix.ReportGenerator.Data;

public interface IExportDocumentMessagesService
{
	void OpenCreatedFile(string path);
	bool CheckTemplate(string? templatePath);
	string? GetWordFileName(AcadWordWriteData writeData);
	string? GetExcelFileName(AcadTableWriteData writeData);
}
