using System.Collections.Generic;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Acad;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс описывает методы сбора дополнительных объектов
    /// </summary>
    public interface IExtraObjectCollector
    {
        /// <summary>
        /// Собирает доп объекты, рассчитывает параметры для всех объектов.
        /// <param name="net">Задача.</param>
        /// <param name="rootObjects">Корневые объекты.</param>
        /// <param name="rootSpecObjects">Корневые объекты BoM интерфейса.</param>
        /// <param name="specFiltersInfo">Объект с фильтрами.</param>
        /// </summary>
        HashSet<IDbSpecificationObject> CollectObjects(IAcadNet net,
            HashSet<IDbSpecificationObject> rootObjects,
            HashSet<IDbSpecificationObject> rootSpecObjects,
            IMarkersFiltersInfo specFiltersInfo);
    }
}
