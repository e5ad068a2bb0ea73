/*
 * Registers an integer type value through AddType.
 */
namespace Prisarix.CAE.Module;

public interface IUgoTypeRegistrable
{
	void AddType(int value);
}
