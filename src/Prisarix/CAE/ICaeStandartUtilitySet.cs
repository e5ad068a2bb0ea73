using Prisarix.Acad;
using Prisarix.CAE.Db;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс для типового оборудования.
    /// </summary>
    public interface ICaeStandartUtilitySet
    {
        /// <summary>
        /// Айди типового оборудования, сохранением которого является этот объект.
        /// </summary>
        int DbUtilityId { get; set; }

        /// <summary>
        /// Блок с параметрами типового оборудования.
        /// </summary>
        Db.DbMaterialSet.DbUtilitySet DbUtility { get; }
    }
}
