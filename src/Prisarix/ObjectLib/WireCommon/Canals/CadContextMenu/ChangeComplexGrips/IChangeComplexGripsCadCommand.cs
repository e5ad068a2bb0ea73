using Prisarix.Acad.CadCommand;

namespace Prisarix.ObjectLib.WireCommon.Canals.CadContextMenu.ChangeComplexGrips
{
    /// <summary>
    /// Marker interface through which the command builder receives this command.
    /// </summary>
    public interface IChangeComplexGripsCadCommand : ICadCommand
    {
    }
}
