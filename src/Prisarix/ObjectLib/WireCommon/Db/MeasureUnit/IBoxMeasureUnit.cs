namespace Prisarix.ObjectLib.WireCommon.Db.MeasureUnit
{
    /// <summary>
    /// A canal part sold in packs: the unit its pack quantity is counted in, which picks the label
    /// of that quantity.
    /// </summary>
    public interface IBoxMeasureUnit
    {
        ScsBoxMeasureUnit BoxMeasureUnit { get; }
    }
}
