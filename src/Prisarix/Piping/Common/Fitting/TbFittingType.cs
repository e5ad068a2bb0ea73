namespace Prisarix.Piping.Common.Fitting
{
    /// <summary>
    /// Тип трубного фитинга.
    /// Требуется разработчику для определения возможных соединений.
    /// </summary>
    public enum TbFittingType
    {
        /// <summary>
        /// Отсутствует.
        /// </summary>
        None,
        /// <summary>
        /// Фитинг типа "Отвод".
        /// </summary>
        Elbow,
        /// <summary>
        /// Фитинг типа "Тройник".
        /// </summary>
        Tee,
        /// <summary>
        /// Фитинг типа "крестовина".
        /// </summary>
        Cross,
        /// <summary>
        /// Фитинг типа "Крестовина лесковая".
        /// </summary>
        CrossBiplanar
    }
}
