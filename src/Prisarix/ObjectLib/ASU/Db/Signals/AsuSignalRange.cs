namespace Prisarix.ObjectLib.ASU.Db.Signals;

/// <summary>
/// The measuring range of a signal: its limits and unit as written by the user.
/// </summary>
public sealed record AsuSignalRange(string LowerLimit, string UpperLimit, string MeasureUnit)
{
    /// <summary>
    /// The range with no limits and no unit.
    /// </summary>
    public static AsuSignalRange Empty { get; } = new(string.Empty, string.Empty, string.Empty);

    /// <summary>
    /// Whether nothing of the range is written.
    /// </summary>
    public bool IsEmpty => LowerLimit.Length == 0 && UpperLimit.Length == 0 && MeasureUnit.Length == 0;

    /// <summary>
    /// Whether both limits are written.
    /// </summary>
    public bool HasBothLimits => LowerLimit.Trim().Length > 0 && UpperLimit.Trim().Length > 0;

    /// <summary>
    /// The range as one line: "lower…upper unit"; parts not written are left out.
    /// </summary>
    public string Text
    {
        get
        {
            var limits = LowerLimit.Length > 0 && UpperLimit.Length > 0
                ? LowerLimit + "…" + UpperLimit
                : LowerLimit + UpperLimit;
            return limits.Length == 0 ? MeasureUnit : MeasureUnit.Length == 0 ? limits : limits + " " + MeasureUnit;
        }
    }

    /// <summary>
    /// The range with the values given; a null value keeps the current one.
    /// </summary>
    public AsuSignalRange With(string? lowerLimit = null, string? upperLimit = null, string? measureUnit = null) =>
        new(lowerLimit ?? LowerLimit, upperLimit ?? UpperLimit, measureUnit ?? MeasureUnit);
}
