using Prisarix.Acad.CadCommand;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.CalcLight;

/// <summary>
/// Marker interface through which the command builder receives this command.
/// </summary>
public interface ICalcLightCadCommand : ICadCommand
{
}
