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
        /// Made by the user's own command: the same mode as <see cref="Default"/>.
        /// </summary>
        UserCreated = Default,

        /// <summary>
        /// Made by a service while it routes (e.g. the canal router): the handlers that run only for
        /// objects placed in design mode are skipped.
        /// </summary>
        NotRunInDesignMode = 4
    }
}
