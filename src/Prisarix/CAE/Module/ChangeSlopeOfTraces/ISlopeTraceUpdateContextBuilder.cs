/*
 * Tries to build a ChangeSlopeContext and returns false when none is produced.
 */
namespace Prisarix.CAE.Module.ChangeSlopeOfTraces;

public interface ISlopeTraceUpdateContextBuilder
{
	bool TryGetChangeSlopeContext(out ChangeSlopeContext context);
}
