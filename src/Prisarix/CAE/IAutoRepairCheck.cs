using System.Collections.Generic;
using Prisarix.Acad;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс описывает функции для исправления найденных автопроверкой ошибок.
    /// </summary>
    public interface IAutoRepairCheck : ICheck
    {
        /// <summary>
        /// Автоматическое исправление одной выбранной ошибки.
        /// </summary>
        /// <param name="erroObj">Ошибка.</param>
        void AutoRepair(CaeCheckErrorObj erroObj);

        /// <summary>
        /// Автоматическое исправление всех ошибок.
        /// </summary>
        /// <param name="errorObjs">Список ошибок.</param>
        void AllAutoRepair(IEnumerable<CaeCheckErrorObj> errorObjs);
    }
}
