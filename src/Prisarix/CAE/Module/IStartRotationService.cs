/*
 * Starts a rotation of one IAcadObject.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.Module;

public interface IStartRotationService
{
	void Rotate(IAcadObject acadObject);
}
