/*
 * Calculates Kz wire heat for the fiders of a net.
 */
namespace Prisarix.Electrica;

using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;

public interface IElKzWireHeatCalculator
{
    void CalculateKzWireHeat(IAcadNet net, IEnumerable<CaeFider> fiders);
}
