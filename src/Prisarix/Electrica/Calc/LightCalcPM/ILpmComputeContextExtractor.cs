/*
 * Try-pattern extraction of a compute context; the out value is nullable, so check the bool first.
 */
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.ObjectLib.ESN;

namespace Prisarix.Electrica.Calc.LightCalcPM;

internal interface ILpmComputeContextExtractor
{
    bool TryExtractContext(LpmInputData data, out LpmComputeContext? context);
}
