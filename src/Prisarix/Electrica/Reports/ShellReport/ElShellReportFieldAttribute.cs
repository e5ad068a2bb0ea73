using Prisarix.Reflection;

namespace Prisarix.Electrica.Reports.ShellReport;
/// <summary>
/// Атрибут свойства, указывающий, что оно должно добавляться в поля для заполнения
/// </summary>
public class ElShellReportFieldAttribute : ItemAttribute
{
}
