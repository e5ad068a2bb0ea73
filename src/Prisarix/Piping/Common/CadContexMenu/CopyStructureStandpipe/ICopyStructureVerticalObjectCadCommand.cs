using Prisarix.Acad.CadCommand;

namespace Prisarix.Piping.Common.CadContexMenu.CopyStructureStandpipe;

/// <summary>
/// Marker interface through which the builder receives <see cref="CopyStructureVerticalObjectCadCommand"/>.
/// </summary>
public interface ICopyStructureVerticalObjectCadCommand : ICadCommand
{
}
