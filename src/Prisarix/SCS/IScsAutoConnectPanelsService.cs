namespace Prisarix.SCS
{
    using System.Collections.Generic;

    /// <summary>
    /// Сервис автоматического подключения панелей
    /// </summary>
    public interface IScsAutoConnectPanelsService
    {
        /// <summary>
        /// Автоматическое подключение панелей
        /// </summary>
        /// <param name="panelsEnum">Панели</param>
        /// <param name="ports">Порты</param>
        void AutoConnect(List<ScsSwitchPanel> panelsEnum, IEnumerable<IScsPort> ports);
    }
}
