using Prisarix.Acad.CadCommand;

namespace Prisarix.ObjectLib.SCS.CadContextMenu.CreateWorkPlacesEvenly
{
    /// <summary>
    /// Marker interface through which the command builder receives this command.
    /// </summary>
    public interface ICreateWorkPlacesEvenlyCadCommand : ICadCommand
    {
    }
}
