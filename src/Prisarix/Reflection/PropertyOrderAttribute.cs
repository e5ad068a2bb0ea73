/*
 * Single-use attribute giving a property an explicit order, read by PropertyReflection when a
 * PropertyAttribute is present.
 */
using System;

namespace Prisarix.Reflection
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public sealed class PropertyOrderAttribute : Attribute
	{
		public PropertyOrderAttribute(int order)
		{
			Order = order;
		}

		public int Order { get; }
	}
}
