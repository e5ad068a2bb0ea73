/*
 * Calculates delta U for a net, starting from the main shells it is given.
 */
namespace Prisarix.Electrica;

using System.Collections.Generic;
using Prisarix.Acad;

public interface IElDeltaUCalculator
{
    void CalculateDeltaUByIterators(IAcadNet net, IEnumerable<IFidersShell> mainShells);
}
