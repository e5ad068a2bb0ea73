/*
 * Contract for routing fider wires, either one fider alone or several fiders within a net, with
 * optional canal filling recalculation.
 */
using Prisarix.Acad;
using System.Collections.Generic;

namespace Prisarix.CAE
{
	public interface ICanalWireTracer
	{
		void RetraceWires(IAcadNet net, IEnumerable<CaeFider> fiders, bool isCalcCanalFilling);
		void TraceWires(CaeFider fider, bool isCalcCanalFilling);
	}
}
