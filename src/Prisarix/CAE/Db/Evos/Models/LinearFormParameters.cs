
namespace Prisarix.CAE.Db.Evos.Models;

/// <summary>
/// Структура <see cref="LinearFormParameters"/> описывает форму линейного объекта.
/// </summary>
public struct LinearFormParameters
{
	/// <summary>
	/// Сечение кабеля, канала и кабель-канала.
	/// </summary>
	public CrossSectionShape CrossSection;

	/// <summary>
	/// Габарит по X.
	/// </summary>
	public double MaxX = 0;

	/// <summary>
	/// Габарит по Y.
	/// </summary>
	public double MaxY = 0;

	/// <summary>
	/// Диаметр соединителя.
	/// </summary>
	public double Diameter = 0;

	/// <summary>
	/// Создает новый экземпляр структуры <see cref="LinearFormParameters"/>.
	/// </summary>
	public LinearFormParameters() => CrossSection = CrossSectionShape.Rectangle;
}
