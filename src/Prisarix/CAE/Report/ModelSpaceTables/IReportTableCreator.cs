using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Studio.Tree;
using Prisarix.Utils.Point3d;
using Prisarix.Platform.UI.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.Report.ModelSpaceTables;

/// <summary>
/// Задаёт выполнение операциий по рисованию таблиц в модели дочерних документов ведомости помещений.
/// </summary>
public interface IReportTableCreator
{
	/// <summary>
	/// Добавляет таблицу в текущий документ (ReportDocument sender).
	/// </summary>
	/// <param name="report">Корневой документ ведомости помещений report.</param>
	/// <param name="templateFileName">Шаблон</param>
	void DrawTable(ReportDocument report, string templateFileName);
}
