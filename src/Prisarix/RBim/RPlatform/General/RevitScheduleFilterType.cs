namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// How a schedule filter compares a field's value, in the host's order (cast to it directly).
    /// </summary>
    public enum RevitScheduleFilterType
    {
        Equal,
        NotEqual,
        GreaterThan,
        GreaterThanOrEqual,
        LessThan,
        LessThanOrEqual,
        Contains,
        NotContains,
        BeginsWith,
        NotBeginsWith,
        EndsWith,
        NotEndsWith,
        HasParameter,
        HasValue,
        HasNoValue
    }
}
