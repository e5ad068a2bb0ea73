using Prisarix.Utils;

namespace Prisarix.Electrica;

/// <summary>
/// Интерфейс записи расчета Сечения РТМ и Расчета сечения МГО
/// </summary>
public interface ISpLoadsViewRecord : ILoadsViewRecord, IRecordColor
{
	/// <summary>
	/// Номинальная мощность Электроприемника
	/// </summary>
	double Pnom { get; set; }

	/// <summary>
	/// Установленная мощность Электроприемника
	/// </summary>
	double Pinst { get; set; }

	/// <summary>
	/// К спроса Электроприемника
	/// </summary>
	double Kc { get; set; }
}
