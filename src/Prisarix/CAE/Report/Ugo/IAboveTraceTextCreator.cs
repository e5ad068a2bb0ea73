/*
 * Creates text for a given AcadTrace through a single void Create method.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.Report.Ugo;

public interface IAboveTraceTextCreator
{
	void Create(AcadTrace trace);
}
