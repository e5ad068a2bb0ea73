using Prisarix.Utils;

namespace Prisarix.Electrica;

/// <summary>
/// Интерфейс списка данных расчета Сечения РТМ и Расчета сечения МГО 
/// </summary>
public interface ILoadsViewRecord : IRecordColor
{
	/// <summary>
	/// Имя Электроприемника
	/// </summary>
	string Name { get; set; }

	/// <summary>
	/// cosPhi Электроприемника
	/// </summary>
	double CosPhi { get; set; }

	/// <summary>
	/// Активная расчетная мощность Электроприемника
	/// </summary>
	double Pp { get; set; }

	/// <summary>
	/// Реактивная расчетная мощность Электроприемника
	/// </summary>
	double Qp { get; set; }

	/// <summary>
	/// Номинальный ток Электроприемника
	/// </summary>
	double Ip { get; set; }

	/// <summary>
	/// Фаза Электроприемника
	/// </summary>
	ElPhaseEnum? Phase { get; set; }

	/// <summary>
	/// Признак Трехфазного электроприемника
	/// </summary>
	bool IsTriple { get; set; }
}
