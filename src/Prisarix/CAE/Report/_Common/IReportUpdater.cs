/*
 * Declares a single parameterless Update operation that returns nothing.
 */
namespace Prisarix.CAE.Report._Common;

public interface IReportUpdater
{
	void Update();
}
