namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Фильтр для свойств для отображения только подходящих для них объектов.
    /// </summary>
    public interface IPropertyCompatibleFilterProvider
    {
        /// <summary>
        /// Whether the object suits the property and may be offered as its value.
        /// </summary>
        bool IsCompatible(object obj);
    }
}
