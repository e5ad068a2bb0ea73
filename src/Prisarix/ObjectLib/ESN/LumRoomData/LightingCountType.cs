namespace Prisarix.ObjectLib.ESN.LumRoomData
{
    /// <summary>
    /// Recommended or necessary luminaire count.
    /// </summary>
    public enum LightingCountType
    {
        Recommended = 0,
        Necessary = 1,

        // Members the callers name beyond the ones above.
        Actual = 2
    }
}
