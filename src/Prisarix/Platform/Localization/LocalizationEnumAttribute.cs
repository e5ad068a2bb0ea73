using System;

namespace Prisarix.Platform.Localization
{
    /// <summary>
    /// Атрибут определяет перечисление как перечисление, которое мы должны загрузить в словарь при получении ресурса
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum, AllowMultiple = false)]
    public sealed class LocalizationEnumAttribute : Attribute
    {
        /// <summary>
        /// The dictionary name is not checked, so null is accepted here.
        /// </summary>
        public LocalizationEnumAttribute(string dictionaryName)
        {
            DictionaryName = dictionaryName;
        }

        /// <summary>
        /// Возвращает или устанавливает имя словарь в котором находим ключи enum
        /// </summary>
        public string DictionaryName { get; private set; }
    }
}
