/*
 * Two ways to enter an angle: as a fraction or in degrees.
 */
namespace Prisarix.CAE.Module.UserAngleInputService;

internal enum AngleInputType
{
	Fraction,
	Degree
}
