/*
 * Holds a SprinklerDistanceQuant double that callers can both read and write.
 */
namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller;

public interface ISprinklerDistanceQuantProvider
{
	double SprinklerDistanceQuant { get; set; }
}
