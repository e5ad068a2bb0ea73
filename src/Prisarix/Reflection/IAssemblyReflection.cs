/*
 * Specializes reflection over an assembly with a call that adds a type reflection.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.Reflection
{
	public interface IAssemblyReflection : IReflection<System.Reflection.Assembly>
	{
		ITypeReflection AddTypeReflection();
	}
}
