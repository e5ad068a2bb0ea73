/*
 * Defines the add-in's icon keys as one enum whose members are numbered from zero in declaration
 * order.
 */
namespace Prisarix.Heating.AddIn
{
    /// <summary>
    /// Keys for the add-in's icons.
    /// </summary>
    public enum Images
    {
        /// <summary>
        /// Inserting or reordering members changes the number of every member after that point.
        /// </summary>
        Heat,
        HeatPrj,
        Calculator,
        HeatPrj16,
        ReportFull,
        ReportSmall,
        Project_Document_Table,
        Project_Document_TableSmall,
        ИконкаТехнологии,
        ИконкаТехнологииМалая,
        StatusSucces32,
        StatusSucces16,
        docReport,
        docReportSmall,
        Add
    }
}
