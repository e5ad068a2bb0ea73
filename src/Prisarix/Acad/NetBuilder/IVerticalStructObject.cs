namespace Prisarix.Acad.NetBuilder
{
    /// <summary>
    /// A part of a vertical structure (segment, joint, linkup, device) that the structure builder
    /// makes, reuses and deletes inside the vertical trace.
    /// </summary>
    public interface IVerticalStructObject : IAcadMasterSlaveObject
    {
    }
}
