using Prisarix.Electrica;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.Et
{
    /// <summary>
    /// Коллекция схем шкафов.
    /// </summary>
    [ItemSerializable]
    public sealed class ShellSchemaCollection
    {
        /// <summary>
        /// Схемы шкафов магистралей.
        /// </summary>
        [ItemPropertySerializable]
        public List<SchemaModel> Schemas { get; set; } = new List<SchemaModel>();
    }

    #region Структура

    /// <summary>
    /// Коллекция структур шкафов.
    /// </summary>
    [ItemSerializable]
    public sealed class ShellSchemaStructCollections
    {
        /// <summary>
        /// Имя.
        /// </summary>
        [ItemPropertySerializable]
        public string Name { get; set; } = Platform.Localization.LocalizationManagerExtension.GetLocalizedString<ElectricaAddInLocalizationDictionary>(ElectricaAddInLocalizationDictionary.СтруктурыШкафов);

        /// <summary>
        /// Структуры.
        /// </summary>
        [ItemPropertySerializable]
        public List<ShellSchemaStruct> Structures { get; set; } = new List<ShellSchemaStruct>();
    }

    /// <summary>
    /// Схема шкафов.
    /// </summary>
    [ItemSerializable]
    public sealed class ShellSchemaStruct
    {
        /// <summary>
        /// Имя шкафа.
        /// </summary>
        [ItemPropertySerializable]
#pragma warning disable CA2227
        public string ShellName { get; set; }
#pragma warning restore CA2227

        /// <summary>
        /// Структура шкафа магистрали.
        /// </summary>
        [ItemPropertySerializable]
        public List<ElShellBusStructure> BusStructure { get; set; } = new List<ElShellBusStructure>();
    }

    #endregion
}
