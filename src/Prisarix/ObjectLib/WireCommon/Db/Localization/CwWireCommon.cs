using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.Localization
{
    /// <summary>
    /// Display texts of the cable table columns and captions of the wire common objects, looked up
    /// through LocalizationManager: each member is a key, and its DefaultLocalizeValue is the text
    /// shown until a loaded translation for the dictionary named in LocalizationEnum replaces it.
    /// WCLong and WCWithMarkLong are format strings: {0} the cable length, then the marking (only
    /// in WCWithMarkLong) and the wire.
    /// </summary>
    [LocalizationEnum("CwWireCommon")]
    public enum CwWireCommon
    {
        [DefaultLocalizeValue("Cable length, m")]
        CableLengthMeasure,
        [DefaultLocalizeValue("Cable length or coils")]
        CableLengthOrCoils,
        [DefaultLocalizeValue("Cable mounting")]
        CableMounting,
        [DefaultLocalizeValue("Cable name")]
        CableName,
        [DefaultLocalizeValue("Calculated current (A)")]
        CalculatedCurrentColumnCaption,
        [DefaultLocalizeValue("Load time at short circuit")]
        CurrentCorkingTimeColumnCaption,
        [DefaultLocalizeValue("Length (m)")]
        LengthColumnCaption,
        [DefaultLocalizeValue("Long-term load current (A)")]
        LongLoadCurrentColumnCaption,
        [DefaultLocalizeValue("Number")]
        NumberColumnCaption,
        [DefaultLocalizeValue("Thread layout")]
        ThreadLayout,
        [DefaultLocalizeValue("Layout")]
        ThreadLayoutColumnCaption,
        [DefaultLocalizeValue("Threaded cable")]
        ThreadedCable,
        [DefaultLocalizeValue("{1}, L = {0} m")]
        WCLong,
        [DefaultLocalizeValue("{1} {2}, L = {0} m")]
        WCWithMarkLong,
    }
}
