using Prisarix.Acad;

namespace Prisarix.Heating.Nets.Calc
{
    /// <summary>
    /// The drawing view of a heating source (a boiler or a heating input) that holds the balancing
    /// rings the calculation finds for its net.
    /// </summary>
    public interface IHeatingRingContainerObject : IAcadObject, INetObject
    {
    }
}
