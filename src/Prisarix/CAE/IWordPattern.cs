/*
 * Word template name, full path lookup for a template, and a custom rows filter.
 */
using Prisarix.CAE.Report._Common;

namespace Prisarix.CAE;

public interface IWordPattern
{
    string WordDocTemplate { get; }
    string GetDocTemplateFullPath(string template);
    IRowsFilter CustomRowsFilter { get; }
}
