using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Electrica.Calc.CalcChecks;
using Prisarix.Utils;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Сервис проверки расчета элементов электроснабжения
    /// </summary>
    public interface IElCalcCheckService
    {
        /// <summary>
        /// Выполняет проверки расчетов
        /// </summary>
        /// <param name="net">Электроcеть</param>
        /// <param name="powerCalcObjects">Объекты</param>
        void CheckCalcs([NotNull] IAcadNet net, [NotNull] IEnumerable<IElSupplyObject> powerCalcObjects);
    }
}
