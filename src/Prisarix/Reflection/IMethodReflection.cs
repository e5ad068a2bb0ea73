using System.Reflection;

namespace Prisarix.Reflection
{
	/// <summary>
	/// Reflection of the methods of a type into tree items.
	/// </summary>
	public interface IMethodReflection : ITypeMemberReflection<MethodInfo>
	{
	}
}
