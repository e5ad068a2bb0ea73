/*
 * Attribute that gives Excel output an integer order through ReportOrderAttribute.
 */
using Prisarix.ReportGenerator;

namespace Prisarix.CAE.Report._Common;

public sealed class ExcelPropertyOrderAttribute : ReportOrderAttribute
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public ExcelPropertyOrderAttribute(int order) : base(order) { }
}
