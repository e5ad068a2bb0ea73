/*
 * Generate takes one ScsTraceCut and returns nothing to the caller.
 */
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Canals.GcCutWizard;

public interface IScsCutDrawService
{
    void Generate(ScsTraceCut scsTraceCut);
}
