namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Результат set_module_port: адрес порта и хост-порт.
/// </summary>
public sealed record SetModulePortResult(string Address, string HostPort);
