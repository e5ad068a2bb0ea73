namespace Prisarix.Acad.Events
{
    /// <summary>
    /// Способ создания объекта
    /// </summary>
    public enum ObjectCreationMode
    {
        /// <summary>
        /// По умолчанию
        /// </summary>
        Default,
        /// <summary>
        /// Назначено технологическое оборудование
        /// </summary>
        TechnicalEquipAssigned,

        // Members the callers name beyond the ones above.
        Automatically,
        Generating,

        /// <summary>
        /// Не запускать режим проектирования после вставки
        /// </summary>
        NotRunInDesignMode = 4,

        /// <summary>
        /// Made by the user's own command: the same mode as <see cref="Default"/>.
        /// </summary>
        UserCreated = Default
    }
}
