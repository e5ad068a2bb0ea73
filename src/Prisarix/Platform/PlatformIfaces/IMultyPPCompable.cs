/*
 * Compares the object with another value of any type and says whether they match.
 */
namespace Prisarix.Platform.PlatformIfaces;

public interface IMultyPPCompable
{

	bool Compare(object anotherVal);

}
