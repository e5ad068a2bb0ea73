using Prisarix.Acad;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Выключатель освещения на плане. Его секции (<see cref="ElSwitchSection"/>) - дочерние
    /// объекты, к которым подключаются светильники помещения, где стоит выключатель.
    /// </summary>
    public interface IElSwitch : IAcadNode, IAreaObject
    {
    }
}
