using Prisarix.Acad.CadCommand;

namespace Prisarix.ObjectLib.WireCommon.Canals.CadContextMenu.MakeTraceCutNote
{
    /// <summary>
    /// Marker interface through which the command builder receives this command.
    /// </summary>
    public interface IMakeTraceCutNoteCadCommand : ICadCommand
    {
    }
}
