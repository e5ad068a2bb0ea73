using System.Reflection;

namespace Prisarix.Reflection
{
	/// <summary>
	/// Reflection of the propertys of a type into tree items.
	/// </summary>
	public interface IPropertyReflection : ITypeMemberReflection<PropertyInfo>
	{
	}
}
