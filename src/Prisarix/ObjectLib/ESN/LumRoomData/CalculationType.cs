namespace Prisarix.ObjectLib.ESN.LumRoomData
{
    /// <summary>
    /// ByActLux works from illuminance; ByLightingCount works from a given luminaire count.
    /// </summary>
    public enum CalculationType
    {
        ByActLux = 0,
        ByLightingCount = 1,

        // Members the callers name beyond the ones above.
        WithNecessaryLux = 2,
        WithLightingCount = 3,
        CtByLumen = 4,
        CtByLightPointCount = 5
    }
}
