using Prisarix.Utils;

namespace Prisarix.Electrica;

/// <summary>
/// Интерфейс для записи расчета ПРМ
/// </summary>
public interface IPwCalcRecord : IRecordColor
{
	/// <summary>
	/// Количество потребителей в записи
	/// </summary>
	int Count { get; set; }

	/// <summary>
	/// Номинальная мощность
	/// </summary>
	double Pnom { get; set; }

	/// <summary>
	/// Реактивная мощность
	/// </summary>
	double Qnom { get; set; }

	/// <summary>
	/// Установленная мощность
	/// </summary>
	double Pinst { get; set; }

	/// <summary>
	/// K спроса
	/// </summary>
	double Kc { get; set; }

	/// <summary>
	/// Косинус Фи
	/// </summary>
	double CosPhi { get; set; }

	/// <summary>
	/// Активная расчетная нагрузка
	/// </summary>
	double Pp { get; set; }

	/// <summary>
	/// Реактивная расчетная нагрузка
	/// </summary>
	double Qp { get; set; }

	/// <summary>
	/// Расчетный ток
	/// </summary>
	double Ip { get; set; }

	/// <summary>
	/// Фаза
	/// </summary>
	ElPhaseEnum? Phase { set; }
}
