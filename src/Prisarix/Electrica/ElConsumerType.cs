namespace Prisarix.Electrica
{
    /// <summary>
    /// This records where a consumer comes from.
    /// </summary>
    public enum ElConsumerType
    {
        DB_OBJECT,
        TE_OBJECT,
        CUSTOM_OBJECT,

        // Members the callers name beyond the ones above.
        Ventilation
    }
}
