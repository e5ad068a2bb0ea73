using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;

namespace Prisarix.SCS
{
    /// <summary>
    /// Интерфейс для панелей SCS с УК (ScsSwitchPanel).
    /// </summary>
    public interface IScsSwitchPanel : IScsPanel, IAcadMasterSlaveObject
    {
        /// <summary>
        /// Свойство интерфейса отдающее тип <see cref="ScsPortType"/>
        /// </summary>
        ScsPortType PortType { get; }

        /// <summary>
        /// Метод добавляющий <see cref="ScsPort"/> в текущую панель
        /// </summary>
        /// <param name="port"><see cref="ScsPort"/> который добавляется</param>
        /// <param name="panelPort"><see cref="ScsPanelPort"/> к которому добавляется <see cref="ScsPort"/></param>
        void AddPortSlave(ScsPort port, ScsPanelPort panelPort);

        /// <summary>
        /// Метод исключения/использования порта в проекте (при подаче заявки)
        /// </summary>
        /// <param name="panelPort"><see cref="ScsPanelPort"/>, с которым работаем</param>
        /// <param name="isUsePort">Исключение или использование</param>
        void UsePort(ScsPanelPort panelPort, bool isUsePort);
    }
}
