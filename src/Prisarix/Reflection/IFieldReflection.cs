using System.Reflection;

namespace Prisarix.Reflection
{
	/// <summary>
	/// Reflection of the fields of a type into tree items.
	/// </summary>
	public interface IFieldReflection : ITypeMemberReflection<FieldInfo>
	{
	}
}
