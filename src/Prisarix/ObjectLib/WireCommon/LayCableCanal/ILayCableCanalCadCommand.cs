using Prisarix.Acad.CadCommand;

namespace Prisarix.ObjectLib.WireCommon.LayCableCanal
{
    /// <summary>
    /// Marker interface through which the command builder receives this command.
    /// </summary>
    public interface ILayCableCanalCadCommand : ICadCommand
    {
    }
}
