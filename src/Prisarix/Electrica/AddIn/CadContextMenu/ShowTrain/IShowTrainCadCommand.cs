using Prisarix.Acad.CadCommand;

namespace Prisarix.Electrica.AddIn.CadContextMenu.ShowTrain
{
    /// <summary>
    /// Marker interface through which the command builder receives this command.
    /// </summary>
    public interface IShowTrainCadCommand : ICadCommand
    {
    }
}
