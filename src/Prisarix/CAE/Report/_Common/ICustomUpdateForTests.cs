namespace Prisarix.CAE.Report._Common;

/// <summary>
/// Marks a report document that tests refresh in their own way (e.g. through the report's
/// settable config path) rather than through <see cref="IReportUpdater"/>; the report
/// self-check accepts such a type.
/// </summary>
public interface ICustomUpdateForTests
{
}
