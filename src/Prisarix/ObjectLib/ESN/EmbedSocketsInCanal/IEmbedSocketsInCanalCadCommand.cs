using Prisarix.Acad.CadCommand;

namespace Prisarix.ObjectLib.ESN.EmbedSocketsInCanal;

/// <summary>
/// Marker interface through which the command builder receives this command.
/// </summary>
public interface IEmbedSocketsInCanalCadCommand : ICadCommand
{
}
