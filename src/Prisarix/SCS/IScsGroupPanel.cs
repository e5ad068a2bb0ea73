namespace Prisarix.SCS
{
    /// <summary>
    /// Общий интерфейс для групповых панелей содержащих панели и/или оболочки.
    /// </summary>
    public interface IScsGroupPanel
    {
        /// <summary>
        /// свойство наличия Панели вторичного вывода
        /// </summary>
        bool HasSecondView { get; set; }

        /// <summary>
        /// Свойство наличия Телефонной панели
        /// </summary>
        bool HasPhoneCross { get; set; }

        /// <summary>
        /// Свойство наличия панели с УК
        /// </summary>
        bool HasCommutation { get; set; }
    }
}
