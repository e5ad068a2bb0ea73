namespace Prisarix.CAE
{
    /// <summary>
    /// Признак части портовой архитектуры: порта (<see cref="IPort"/>) или объекта, из которого
    /// строится дерево портов при подключении к мастеру.
    /// </summary>
    public interface IPortArchitecture
    {
    }
}
