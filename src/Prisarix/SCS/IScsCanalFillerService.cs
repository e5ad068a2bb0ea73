/*
 * Fills canals for a whole net or for given trace objects, and fills a net's vertical canals.
 */
using Prisarix.Acad;
using System.Collections.Generic;

namespace Prisarix.SCS
{
	public interface IScsCanalFillerService
	{
		void FillCanals(IAcadNet net);
		void FillCanals(IEnumerable<ITraceObject> traceObjects);
		void FillVerticalCanals(IAcadNet net);
	}
}
