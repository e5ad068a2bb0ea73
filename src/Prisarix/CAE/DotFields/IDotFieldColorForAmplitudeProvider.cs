/*
 * Maps an amplitude value to the color used for that amplitude.
 */
using Prisarix.Utils;

namespace Prisarix.CAE.DotFields;

public interface IDotFieldColorForAmplitudeProvider
{
    CwColor GetColor(double amplitude);
}
