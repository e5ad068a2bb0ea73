namespace Prisarix.ObjectLib.WireCommon.Db.MeasureUnit
{
    /// <summary>
    /// What the pack quantity of a canal part counts: metres, or whole segments whose length turns
    /// the count into metres.
    /// </summary>
    public enum ScsBoxMeasureUnit
    {
        IN_METERS,
        IN_SEGMENTS
    }
}
