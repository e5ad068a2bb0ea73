/*
 * Holds a dialog's ErrCode result: one call sets it and another reads it.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.Module.BuildingModel;

public interface IShowDialogResultHelper
{
	void SetDialogResult(ErrCode result);

	ErrCode GetDialogResult();
}
