using Prisarix.Acad.CadCommand;

namespace Prisarix.ObjectLib.WireCommon.CadContextMenu.CreateShellSchema;

/// <summary>
/// Marker interface through which the command builder receives this command.
/// </summary>
public interface ICreateShellSchemaBackViewCadCommand : ICadCommand
{
}
