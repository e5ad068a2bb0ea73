using Prisarix.Utils;

namespace Prisarix.Electrica;

/// <summary>
/// Интерфейс записи расчета РТМ
/// </summary>
public interface IRtmLoadsViewRecord : ILoadsViewRecord, IRecordColor
{
	/// <summary>
	/// Активная номинальная мощность Электроприемника
	/// </summary>
	double Ps { get; set; }
}
