/*
 * Class-level attribute whose first instance gives ReflectionItemType its name, text, visibility
 * and localization metadata.
 */
namespace Prisarix.Reflection
{
	using System;

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class TypeAttribute : ItemAttribute
	{
		public TypeAttribute()
		{

		}
	}
}
