/*
 * Declares captioned enums for the twin tube layout and the tube count.
 */
using Prisarix.Piping.Common.Localization;

namespace Prisarix.Piping.Common.Pipes
{
    [Reflection.Enum(
        TbLayoutForTwinTubeSystem.Vertical, PipingCommonLocalizationDictionary.Вертикальное,
        TbLayoutForTwinTubeSystem.Horizontal, PipingCommonLocalizationDictionary.Горизонтальное)]
    public enum TbLayoutForTwinTubeSystem
    {

        Vertical,

        Horizontal
    }

    /// <summary>
    /// These captions are literal digits, not dictionary entries. One has the value 0 and Two the
    /// value 1, which is one less than the count shown.
    /// </summary>
    [Reflection.Enum(
        TbTraceTubeCount.One, "1",
        TbTraceTubeCount.Two, "2")]
    public enum TbTraceTubeCount
    {
        One,
        Two
    }


}
