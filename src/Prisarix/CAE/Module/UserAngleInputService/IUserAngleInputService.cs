/*
 * Prompts for an angle and returns it in radians through an out value, or returns false on
 * failure.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.Module.UserAngleInputService;

internal interface IUserAngleInputService
{
	bool TryGetUserAngle(string prompt, out double radian);
}
