/*
 * Runs the Kz calculation over main shells and fiders. needSaveChain defaults to false, and
 * KzParameters is read-only.
 */
using Prisarix.CAE;
namespace Prisarix.Electrica;

using System.Collections.Generic;
using CAE;

public interface IElKzCalculator
{
    void CalculateKz
    (
        IEnumerable<IFidersShell> mainShells,
        IEnumerable<CaeFider> fiders,
        bool needSaveChain = false
    );

    ElKzParameters KzParameters
    {
        get;
    }
}
