using Prisarix.ObjectLib.WireCommon.Canals.CableCanal;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using Prisarix.SCS;

namespace Prisarix.OPS.AddIn.Reports.Specification;

/// <summary>
/// Контейнер для сборешика с информацией о соглашениях по огнезащите.
/// </summary>
public interface ISpecFireProofCanalCollectorContainer : ISpecCanalCollectorContainer
{
    /// <summary>
    /// Получить или добавить набор характеристик для соглашения по огнезащите.
    /// </summary>
    /// <param name="fireProofCableSystem">Объект огнезащиты.</param>
    /// <param name="dbCanal">Объект канала.</param>
    /// <returns>Набор характеристик.</returns>
    FireProofSystemSpecificationDataObject GetOrAddFireProofDataObject(FireProofCableSystem fireProofCableSystem, DbScsCanal dbCanal);

    /// <summary>
    /// Получить набор характеристик для соглашения по огнезащите.
    /// </summary>
    /// <param name="fireProofCableSystem">Объект огнезащиты.</param>
    /// <param name="canal">Объект канала.</param>
    /// <returns>Набор характеристик.</returns>
    FireProofSystemSpecificationDataObject GetFireProofDataObject(FireProofCableSystem fireProofCableSystem, DbScsCanal canal);
}
