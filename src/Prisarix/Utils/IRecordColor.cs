namespace Prisarix.Utils;

/// <summary>
/// Предоставляет цвет для записи некоего объекта
/// </summary>
public interface IRecordColor
{
	/// <summary>
	/// Цвет записи
	/// </summary>
	CwColor RecordColor { get; set; }
}
