/*
 * Applies a slope change to traces from a prepared ChangeSlopeContext.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;

namespace Prisarix.CAE.Module.ChangeSlopeOfTraces;

public interface ISlopeTraceUpdater
{
	void ChangeSlopeOfTraces(ChangeSlopeContext context);
}
