using System.Collections.Generic;

namespace Prisarix.SCS
{
    ///<summary>
    /// Интерфейс для классов реализующих алгоритмы подключения групп оболочек к УК
    ///</summary>
    public interface IShellGroupConnector
    {
        ///<summary>
        /// Подключение оболочек к панелям с УК (ScsSwitchPanel)
        ///</summary>
        ///<param name="panels">Панели с УК, к которым необходимо подключить <see cref="ScsPort"/></param>
        ///<param name="ports">Список <see cref="ScsPort"/>, который подключаем к панелям с УК</param>
        void AutoConnect(IEnumerable<ScsSwitchPanel> panels,List<ScsPort> ports);
    }
}
