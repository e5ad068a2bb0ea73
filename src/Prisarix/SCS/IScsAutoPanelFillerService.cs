namespace Prisarix.SCS
{
    /// <summary>
    /// Автозаполнитель панели
    /// </summary>
    public interface IScsAutoPanelFillerService
    {
        /// <summary>
        /// Заполнить панель шкафа
        /// </summary>
        /// <param name="shell">Шкаф</param>
        /// <param name="switchPanel">Панель на шкафу</param>
        void FillShell(ScsShellDistr shell, ScsSwitchPanel switchPanel);
    }
}
