namespace Prisarix.Acad.Objects.DefaultDataSetter
{
    /// <summary>
    /// A configurator that sets default data on new objects; the typed configurators
    /// (<see cref="IDefaultDataSetterT{T}"/>) are registered and found under this common interface.
    /// </summary>
    public interface IDefaultDataSetter
    {
    }
}
