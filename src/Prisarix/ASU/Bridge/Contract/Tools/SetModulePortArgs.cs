namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>Аргументы set_module_port.</summary>
public sealed record SetModulePortArgs(string Device, int Port);
