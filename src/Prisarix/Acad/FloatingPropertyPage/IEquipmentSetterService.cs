using System.Collections.Generic;
using Prisarix.Studio.Forms;

namespace Prisarix.Acad.FloatingPropertyPage
{
    /// <summary>Сервис задания параметров технологического оборудования</summary>
    public interface IEquipmentSetterService
    {
        /// <summary>Создать и установить технологическое оборудование</summary>
        /// <param name="ugoData">Настройки создаваемого объекта</param>
        /// <param name="type">Тип технологического оборудования</param>
        /// <returns>Созданные объекты технологического оборудования</returns>
        List<IAcadNode> CreateFloatingPageAndInstall(WoUgoData ugoData, System.Type type);

        /// <summary>Устанавливает размещение объекта на выделенных объекта под мышкой</summary>
        /// <param name="sender">Контрол из таблицы свойств</param>
        /// <param name="propertyGridButtonEventArg">Данные для вызова выбора размещения объекта</param>
        void InstanceOnPlanSelection(object sender, PropertyGridButtonEventArg propertyGridButtonEventArg);
    }
}
