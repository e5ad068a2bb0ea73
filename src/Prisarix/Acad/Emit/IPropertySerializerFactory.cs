using System.Reflection;

namespace Prisarix.Acad.Emit
{
    /// <summary>Фабрика десериализации свойства</summary>
    public interface IPropertySerializerFactory
    {
        /// <summary>
        /// Создает сериализатор свойства
        /// </summary>
        /// <param name="sourceType">Тип объекта, в котором определено свойство</param>
        /// <param name="propInfo">Информация о свойстве</param>
        /// <param name="attr">Атрибут свойства. Может быть null</param>
        IPropertySerializer Create(System.Type sourceType, PropertyInfo propInfo, UgoPropertyAttribute attr);

        /// <summary>
        /// Создает сериализатор  для дочернего перечислимого объекта
        /// </summary>
        /// <param name="sourceType">Тип объекта, в котором определено свойство</param>
        /// <param name="propInfo">Информация о свойстве</param>
        /// <param name="childAttr">Атрибует дочернего свойства. Может быть null</param>
        /// <param name="typeInfo">Информация о типе дочернего объекта</param>
        /// <returns>Сериализатор свойства</returns>
        IPropertySerializer CreateForChild(System.Type sourceType, PropertyInfo propInfo, UgoPropertyAttribute childAttr, UgoTypeInfo typeInfo);
    }
}
