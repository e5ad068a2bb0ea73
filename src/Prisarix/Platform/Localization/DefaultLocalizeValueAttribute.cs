using System;
using Guard;

namespace Prisarix.Platform.Localization
{
    /// <summary>
    /// Атрибут определяет значение по умолчанию для значения enum. Мы определяем его в словарь по умолчанию для использования. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class DefaultLocalizeValueAttribute : Attribute
    {
        /// <summary>
        /// A null value throws; an empty string is accepted.
        /// </summary>
        public DefaultLocalizeValueAttribute(string defaultLocalizeValue)
        {
            ThrowIf.Argument.IsNull(defaultLocalizeValue, nameof(defaultLocalizeValue));
            DefaultLocalizeValue = defaultLocalizeValue;
        }

        /// <summary>
        /// Возвращает локализированное значение атрибута
        /// </summary>
        public string DefaultLocalizeValue { get; }
    }
}
