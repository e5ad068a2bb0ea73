/*
 * Resolves a sound frequency to its system layer object and to its layer name.
 */
using Prisarix.Acad;
using Prisarix.OPS.Enums;

namespace Prisarix.OPS.Impl.SoundField;

public interface IOpsSoundMapLayers
{
    AcadSystemLayer GetLayer(SoundFrequency frequency);
    string GetLayerName(SoundFrequency frequency);
}
