namespace Prisarix.Heating.AddIn.Report.CommonReport
{
    /// <summary>
    /// A group of rows of the common heating report. The report reads the group's caption from the class's
    /// <see cref="CommonHeatingCategoryAttribute"/> and one row from each property with a caption attribute.
    /// </summary>
    public interface ICommonHeatingRecord
    {
    }
}
