namespace Prisarix.SCS
{
    using System.Collections.Generic;
    using Prisarix.CAE.Model.BoM;
    using Prisarix.CAE.Model.Markers;

    /// <summary>
    /// Сервис коммутационных шнуров
    /// </summary>
    public interface IScsPatchCordService
    {
        /// <summary>
        /// Получение списка коммутационных шнуров
        /// </summary>
        /// <param name="specList">Список спецификаций</param>
        /// <param name="specFiltersInfo">Комплект фильтров</param>
        /// <returns></returns>
        IEnumerable<ScsPatchCord> GetPatchCords(IEnumerable<IDbSpecificationObject> specList, IMarkersFiltersInfo specFiltersInfo);
    }
}
