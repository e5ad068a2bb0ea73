namespace Prisarix.ObjectLib.SCS.Panels.PanelManager
{
    /// <summary>
    /// Порядок определения типа панели.
    /// </summary>
    /// <remarks>Чем выше приоритет тем ниже значение номера.</remarks>
    internal enum PanelTypeOrderEnum
    {
        /// <summary>
        /// Панель.
        /// </summary>
        Panel,
        
        /// <summary>
        /// Телефонная панель.
        /// </summary>
        Phone,
        
        /// <summary>
        /// Панель с переключателями.
        /// </summary>
        Comutation,
        
        /// <summary>
        /// Вторичный вывод.
        /// </summary>
        Second
    }
}
