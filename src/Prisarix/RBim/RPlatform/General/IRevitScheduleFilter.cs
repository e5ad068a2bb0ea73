namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// A filter on one schedule field, made by the schedule filter factory and added to a schedule definition.
    /// </summary>
    public interface IRevitScheduleFilter
    {
    }
}
