namespace Prisarix.ObjectLib.ESN.LumRoomData
{
    /// <summary>
    /// ByActLux works from illuminance; ByLightingCount works from a given luminaire count.
    /// </summary>
    public enum CalculationType
    {
        ByActLux = 0,
        ByLightingCount = 1,
    }
}
