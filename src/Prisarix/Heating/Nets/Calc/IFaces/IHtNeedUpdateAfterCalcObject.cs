/*
 * Exposes a changed flag, the global id of the object to update, and a call that performs the
 * update.
 */
using Prisarix.Acad;

namespace Prisarix.Heating.Nets.Calc.IFaces;

public interface IHtNeedUpdateAfterCalcObject
{
	bool IsChanged { get; }

	GlobalId ObjectToUpdate { get; }
	void Update();
}
