namespace Prisarix.SCS
{
    using Prisarix.ObjectLib.WireCommon.Db.DbWires;

    /// <summary>
    /// Сервис заполнения панели для медных каблей 
    /// </summary>
    public interface IScsAutoPanelCuprumFillerSrv
    {
        /// <summary>
        /// Заполнить панель шкафа
        /// </summary>
        /// <param name="shell">Шкаф</param>
        /// <param name="switchPanel">Панель на шкафу</param>
        /// <param name="cordType">Тип кабеля</param>
        void FillShell(ScsShellDistr shell, ScsSwitchPanel switchPanel, CordTypeEnum cordType);
    }
}
