using Guard;

namespace Prisarix.Platform.Localization
{
    /// <summary>
    /// Класс представляет собой кэшированное значение ResourceManager.GetString(name, ...)
    /// Таким образом мы избавляем себя от необходимости грузить значение каждый раз.
    /// В случае же если нам приходится грузить код строки, нам необходимо производить поиск по словарю при каждом получении
    /// </summary>
    public sealed class GlobalLocalizationStringInfo : LocalizationStringInfo
    {
        /// <summary>
        /// The dictionary name must not be null, but the public setter lets it be changed later
        /// without any check.
        /// </summary>
        public GlobalLocalizationStringInfo(string dictionaryName, string identifier, string defaultValue) : base(identifier, defaultValue)
        {
            ThrowIf.Argument.IsNull(dictionaryName, nameof(dictionaryName));
            DictionaryName = dictionaryName;
        }

        public string DictionaryName { get; set; }
    }
}
