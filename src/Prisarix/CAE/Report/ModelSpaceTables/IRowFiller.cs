using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Report.ModelSpaceTables;

/// <summary>
/// Интерфейс контроллера заполнения строк таблицы.
/// </summary>
public interface IRowFiller
{
	/// <summary>
	/// Метод вызывается для заполнения строки данными
	/// </summary>
	/// <param name="rowNumber">Номер строчки</param>
	/// <param name="userSelectPosition">Координаты точки вставки</param>
	/// <param name="currentPosition">Текущая позиция(координаты для вставки текущей строки)</param>
	/// <param name="basePoints">Массив точек для вставки колонок</param>
	/// <param name="rowBlock">xblock, соответствующий текущей строке</param>
	/// <returns>Высота строки</returns>
	double FillRow(
		 int rowNumber,
		 Point3d userSelectPosition,
		 Point3d currentPosition,
		 IReadOnlyList<Point3d> basePoints,
		 [NotNull] IRpBlock rowBlock);
}
