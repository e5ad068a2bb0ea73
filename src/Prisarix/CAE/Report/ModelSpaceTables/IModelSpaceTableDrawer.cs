using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Utils.Point3d;
using static Prisarix.CAE.Localization.CaeProjectLocalizationDictionary;

namespace Prisarix.CAE.Report.ModelSpaceTables;

/// <summary>
/// Рисует таблицу бланка на листе спецификации помещений.
/// </summary>
public interface IModelSpaceTableDrawer
{
	/// <summary>
	/// Возвращает true, если была произведена отрисовка таблицы.
	/// </summary>
	/// <param name="userPoint">
	/// Координаты точки вставки таблицы.
	/// Вычисляются в режиме интерактива для точки вставки сводной таблицы по указанной пользователем точке,
	/// либо вычисляются нулевые координаты, если режим интерактива невозможен.
	/// </param>
	/// <param name="document">Документ, для которого выполняется операция.</param>
	/// <param name="templateInformation">Данные таблицы из блока шаблона. </param>
	/// <param name="rowFiller">Интерфейс заполнения строк.</param>
	bool Draw(Point3d userPoint, IRpDocument document, TemplateInformation templateInformation, IRowFiller rowFiller);
}
