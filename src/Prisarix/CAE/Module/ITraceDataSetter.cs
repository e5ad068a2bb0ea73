/*
 * Moves trace parameters: it reads them from an object, writes them onto a trace and stores the
 * last used menu data.
 */
using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;

namespace Prisarix.CAE.Module;

public interface ITraceDataSetter
{
	void SetDataToTrace(ITraceObject traceWo);

	void GetParamsFromObject(IAcadObject obj);

	void SetLastUsedData(LastSelectedMenuItem data);
}
