namespace Prisarix.ObjectLib.ESN.LumRoomData
{
    /// <summary>
    /// Recommended or necessary luminaire count.
    /// </summary>
    public enum LightingCountType
    {
        Recommended = 0,
        Necessary = 1,
    }
}
