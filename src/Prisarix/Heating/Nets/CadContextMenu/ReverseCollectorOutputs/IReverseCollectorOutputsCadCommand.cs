using Prisarix.Acad.CadCommand;

namespace Prisarix.Heating.Nets.CadContextMenu.ReverseCollectorOutputs
{
    /// <summary>
    /// Marker interface through which the builder receives <see cref="ReverseCollectorOutputsCadCommand"/>.
    /// </summary>
    public interface IReverseCollectorOutputsCadCommand : ICadCommand
    {
    }
}
