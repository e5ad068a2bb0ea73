namespace Eldeza.Cds.Core.Mapping
{
    /// <summary>
    /// Holds key and non-key property values of one mapped element.
    /// </summary>
    internal interface IBaseMap
    {
        PropertyValuesMap KeyPropertiesMap { get; }
        PropertyValuesMap PropertiesMap { get; }

        /// <summary>
        ///     <para>Индицирует выположено ли было сопоставление коллекции свойств в свойства экземпляра или типа семейства</para>
        ///     <para>После заполенения словаря с коллекцией свойств, он считается "неотображённым"</para>
        /// </summary>
        bool IsMapped { get; }

        /// <summary>
        ///     <para>
        ///         Метод очищает этот словарь со свойствами, который создаётся DataStream cds не знающего о списке ключевых и не
        ///         ключевых
        ///         свойств
        ///     </para>
        ///     <para>
        ///         Необходимо заполнить список ключевых и не ключевых свойств перед очисткой, т.к. в результате очистки этот
        ///         словарь будет
        ///         сгенерирован заново согласно конфигурации ключевых и не ключевых свойств
        ///     </para>
        /// </summary>
        void ResetMap();
    }
}
