/*
 * Attribute that adds a HandlerType to the members of ItemIconedAttribute.
 */
using System;

namespace Prisarix.Reflection
{
	public sealed class PropPageButtonAttribute : ItemIconedAttribute
	{
		public Type HandlerType { get; set; }
	}
}
