/*
 * Computes a section load result for one fiders shell.
 */
namespace Prisarix.Electrica;

using Prisarix.Acad;

public interface ISectionLoadCalculator
{
    SectionLoadCalcResult Calc(IFidersShell shell);
}
