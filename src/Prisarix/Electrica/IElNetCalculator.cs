/*
 * Runs a calculation over a whole Acad net in a single call.
 */
namespace Prisarix.Electrica;

using Prisarix.Acad;

public interface IElNetCalculator
{
    void CalculateAcadNet(IAcadNet net);
}
