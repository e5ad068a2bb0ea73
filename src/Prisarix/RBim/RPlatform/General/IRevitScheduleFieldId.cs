namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// Identifies a field inside a schedule definition; filters and sort/group fields refer to it.
    /// </summary>
    public interface IRevitScheduleFieldId
    {
    }
}
