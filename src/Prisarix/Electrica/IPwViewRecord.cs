using Prisarix.Utils;

namespace Prisarix.Electrica;

/// <summary>
/// Интерфейс записи расчета ПРМ
/// </summary> 
public interface IPwViewRecord : IPwCalcRecord, IRecordColor
{
	/// <summary>
	/// Наименование записи
	/// </summary>
	string Name { get; set; }

	/// <summary>
	/// Зарезирвированная запись
	/// </summary>
	bool Reserved { get; set; }
}
