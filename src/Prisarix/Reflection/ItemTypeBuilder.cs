using System;
 

using Prisarix.Kit.Editors;
using Prisarix.Studio;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Реализует класс-построитель описания типа <see cref="IItemType"/>.
    /// </summary>
    public static class ItemTypeBuilder
    {
        /// <summary>
        /// По заданному типу получает описание типа <see cref="IItemType"/>; значения подсвойств не запрашиваются.
        /// </summary>
        /// <param name="type">Тип, описания которого строятся</param>
        public static IItemType GetItemType(Type type)
        {
            return GetItemType(type, null);
        }

        /// <summary>
        /// По заданному типу, включая дополнительные свойства, получает описание типа <see cref="IItemType"/> <br/>
        /// и передает делегат для получения значения для подсвойств
        /// </summary>
        /// <param name="type">Тип, описания которого строятся</param>
        /// <param name="getSubPropertyValue">Метод, принимающий вызовы для получения значений подсвойств</param>
        public static IItemType GetItemType(Type type, GetSubPropertyValue getSubPropertyValue)
        {
            // This overload builds a non-sub-property description with editable properties.
            return GetItemType(type, false, getSubPropertyValue, false);
        }

        /// <summary>
        /// По заданному типу, включая дополнительные свойства, получает описание типа <see cref="IItemType"/>, <br/>
        /// передает делегат для получения значения для подсвойств
        /// </summary>
        /// <param name="type">Тип, описания которого строятся</param>
        /// <param name="subProperty">Признак подсвойства</param>
        /// <param name="getSubPropertyValue">Метод, принимающий вызовы для получения значений подсвойств</param>
        /// <param name="isReadOnly">Признак доступности свойств только для чтения</param>
        public static IItemType GetItemType(Type type, bool subProperty, GetSubPropertyValue getSubPropertyValue, bool isReadOnly=false)
        {
            ReflectionItemType propertiesRes = new ReflectionItemType(type);

            // Own properties are built before extension properties. Only own properties take the
            // read-only flag.
            propertiesRes.BuildOwnProperties(getSubPropertyValue, isReadOnly);
            propertiesRes.BuildExtensionProperties(getSubPropertyValue);

            return propertiesRes;
        }
    }
}
