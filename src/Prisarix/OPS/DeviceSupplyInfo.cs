using Prisarix.OPS.Interfaces.OpsSubjectArea;
using System.Collections.Generic;

namespace Prisarix.OPS;

/// <summary>
/// Информация, рассчитанная после вызова <see cref="IOpsCurrentService.CalculateCurrents"/>,
/// по потребляемому от гальванических развязок току подключенными потребителями для устройств реализующих <see cref="Prisarix.OPS.Interfaces.OpsDeviceShells.IConsumerControlDevice"/>
/// </summary>
public class DeviceSupplyInfo
{
	/// <summary>
	/// Коэффициенты K для устройств-потребителей, задающие ток корректировки
	/// для увеличения необходимого тока на гальванической развязке
	/// </summary>
	public Dictionary<ICurrentProvider, double> K { get; } = new Dictionary<ICurrentProvider, double>();


	/// <summary>
	/// Список устройств, питание которых обеспечивает устройство для которого рассчитывались данные
	/// по потребляемому току и токи гальванических развязок
	/// </summary>
	public List<ICurrentProvider> CurrentProviders { get; } = new List<ICurrentProvider>();
}
