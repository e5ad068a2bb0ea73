/*
 * A column-info table that also reports which SP table it holds, as a SpTableEnum.
 */
using Prisarix.CAE.Model.TableService;

namespace Prisarix.SP130;

public interface IElectricalRecordContainer : ICaeColumnInfoTable
{
    SpTableEnum SpTable { get; }
}
