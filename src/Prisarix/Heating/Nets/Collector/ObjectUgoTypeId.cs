namespace Prisarix.Heating.Nets.Collector;

/// <summary>
/// Symbol type ids of the collector's objects.
/// </summary>
public static class ObjectUgoTypeId
{
    /// <summary>The heating collector (<see cref="Collector"/>); its outlets are 6513.</summary>
    public const int Коллектор = 6512;
}
