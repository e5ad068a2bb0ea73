namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Результат добавления контроллера.
/// </summary>
public sealed record class AddCabinetDeviceResult
{
	/// <summary>
	/// Идентификатор слота в сети контроллеров.
	/// </summary>
	/// <remarks>Формат: <c>U[Cabinet].DI.Link.Network.Modules.Ethernet.Ports[Host].NdllSocket</c></remarks>
	public string Address { get; init; }

	/// <summary>
	/// Идентификатор слота хост-контроллера.
	/// </summary>
	/// <remarks>Формат: <c>ModulesSet.Modules.DI.Ndll.Ports[Host]</c></remarks>
	public string HostPort { get; init; }

	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="Address">Идентификатор слота в сети контроллеров.</param>
	/// <param name="HostPort">Идентификатор слота хост-контроллера.</param>
	public AddCabinetDeviceResult(string Address, string HostPort)
	{
		// Address and HostPort follow the formats in the property remarks. Each is the matching
		// Cabinet or Host index inside a fixed path, so the result shows where the controller was
		// actually placed.
		this.Address = Address;
		this.HostPort = HostPort;
	}
}
