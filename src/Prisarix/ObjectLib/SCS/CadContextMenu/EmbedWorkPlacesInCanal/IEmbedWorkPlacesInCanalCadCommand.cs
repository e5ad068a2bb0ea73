using Prisarix.Acad.CadCommand;

namespace Prisarix.ObjectLib.SCS.CadContextMenu.EmbedWorkPlacesInCanal
{
    /// <summary>
    /// Marker interface through which the command builder receives this command.
    /// </summary>
    public interface IEmbedWorkPlacesInCanalCadCommand : ICadCommand
    {
    }
}
