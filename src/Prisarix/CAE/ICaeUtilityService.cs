using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Data;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс определяет функции, которые может делать Единичное оборудование.
    /// </summary>
    public interface ICaeUtilityService
    {
        /// <summary>
        /// Добавляет новый объект типового оборудования.
        /// </summary>
        /// <param name="globalUtilitySet">Единичное оборудование.</param>
        /// <param name="types">БД объекта.</param>
        void AddNewUtilityUnit(IAcadObject globalUtilitySet, List<Type> types);

        /// <summary>
        /// Добавляет объект типового оборудования данной сущности.
        /// </summary>
        /// <param name="globalUtilitySet">Класс-контейнер для единичного оборудовнаия.</param>
        /// <param name="newObj">База данных объекта.</param>
        /// <param name="net">Задача.</param>
        /// <param name="specCount">Количество объекта.</param>
        void AddUtilityUnit(IAcadObject globalUtilitySet, IDbObject newObj, IAcadNet net, double specCount = 0);

        /// <summary>
        /// Конвертирует все объекты типового оборудования в персональный.
        /// </summary>
        /// <param name="obj">Объекты типового оборудования.</param>
        void ConvertTypicalUtilityToPersonal(IAcadObject obj);
    }
}
