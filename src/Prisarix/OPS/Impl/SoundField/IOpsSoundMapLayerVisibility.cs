/*
 * Declares showing, for one paper id, only the given sound frequency.
 */
using Prisarix.OPS.Enums;

namespace Prisarix.OPS.Impl.SoundField;

public interface IOpsSoundMapLayerVisibility
{
    void ShowOnly(int paperId, SoundFrequency frequency);
}
