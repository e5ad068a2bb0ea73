/*
 * Declares one check that runs over a net's supply objects and their calculations.
 */
namespace Prisarix.Electrica;

using System.Collections.Generic;
using Prisarix.Acad;

public interface IElCalcCheckService
{
    void CheckCalcs(IAcadNet net, IEnumerable<IElSupplyObject> powerCalcObjects);
}
