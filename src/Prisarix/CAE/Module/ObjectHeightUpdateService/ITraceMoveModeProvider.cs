/*
 * Supplies the TraceMoveMode to use when heights are updated.
 */
using Prisarix.CAE.Module.ObjectHeightUpdateService.HeightUpdaters;

namespace Prisarix.CAE.Module.ObjectHeightUpdateService
{
	public interface ITraceMoveModeProvider
	{
		TraceMoveMode GetTraceMoveMode();
	}
}
