/*
 * Contract for marking processing, with one overload taking a net and one taking none.
 */
#nullable enable
using Prisarix.Acad;

namespace Prisarix.OPS;

public interface IOpsMarkService
{
	void ProcessNet(IAcadNet net);
	void ProcessNet();
}
