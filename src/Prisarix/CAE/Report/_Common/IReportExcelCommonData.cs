namespace Prisarix.CAE.Report._Common;

/// <summary>
/// Marks a report document whose own properties (those shown in the property grid) go to a
/// general-data sheet placed before the table sheet when the report is saved to Excel.
/// </summary>
public interface IReportExcelCommonData
{
}
