namespace Prisarix.Electrica;

using System.Collections.Generic;

/// <summary>
/// Calculates leakage currents, starting from the main shells.
/// </summary>
public interface IElLeakICalculator
{
    void CalculateLeakI(List<IFidersShell> mainShells);
}
