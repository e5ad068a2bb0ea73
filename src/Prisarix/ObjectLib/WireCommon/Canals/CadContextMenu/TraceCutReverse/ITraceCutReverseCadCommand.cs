using Prisarix.Acad.CadCommand;

namespace Prisarix.ObjectLib.WireCommon.Canals.CadContextMenu.TraceCutReverse
{
    /// <summary>
    /// Marker interface through which the command builder receives this command.
    /// </summary>
    public interface ITraceCutReverseCadCommand : ICadCommand
    {
    }
}
