/*
 * Specializes reflection over types, adding sub-reflections for properties, fields and methods and
 * a settable list of supported interfaces.
 */
using System;

using Prisarix.Studio.Tree;

namespace Prisarix.Reflection
{
	public interface ITypeReflection : IReflection<Type>
	{
        Type[] SupportInterfaces { get; set; }

		IPropertyReflection AddPropertyReflection();
		IFieldReflection AddFieldReflection();
		IMethodReflection AddMethodReflection();
    }
}
