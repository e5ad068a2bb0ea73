namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Интерфейс для адаптации объектов к свойству перед использованием.
    /// </summary>
    public interface IPropertyCompatibleNewInstanceInitializer
    {
        /// <summary>
        /// Adapts a newly created object to the property before it is used.
        /// </summary>
        void InitializeNew(object obj);
    }
}
