/*
 * A height updater: CanUpdateHeight checks a context, and UpdateHeight applies the change to that
 * context.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.Module.ObjectHeightUpdateService.HeightUpdaters;

internal interface IObjectHeightUpdater
{
	bool CanUpdateHeight(IUpdateHeightContext context);

	void UpdateHeight(IUpdateHeightContext context);
}
