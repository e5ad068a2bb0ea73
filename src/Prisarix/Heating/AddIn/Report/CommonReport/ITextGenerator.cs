/*
 * Contract that turns an arbitrary object into text for the common report.
 */
namespace Prisarix.Heating.AddIn.Report.CommonReport;

internal interface ITextGenerator
{
    string GetText(object o);
}
