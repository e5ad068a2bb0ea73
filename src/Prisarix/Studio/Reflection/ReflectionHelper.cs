using System;
using System.Reflection;

namespace Prisarix.Studio.Reflection
{
	/// <summary>
	/// Reflection look-ups of the item serializer.
	/// </summary>
	public static class ReflectionHelper
	{
		/// <summary>
		/// The <see cref="ItemPropertySerializableAttribute"/>s of <paramref name="property"/>,
		/// inherited ones and those of derived attribute types included; empty when the property is
		/// not serialized.
		/// </summary>
		public static ItemPropertySerializableAttribute[] GetSerializableAttribute(PropertyInfo property)
		{
			if (property == null)
			{
				throw new ArgumentNullException(nameof(property));
			}

			var attributes = Attribute.GetCustomAttributes(property, typeof(ItemPropertySerializableAttribute), true);
			var result = new ItemPropertySerializableAttribute[attributes.Length];
			for (var i = 0; i < attributes.Length; i++)
			{
				result[i] = (ItemPropertySerializableAttribute)attributes[i];
			}

			return result;
		}
	}
}
