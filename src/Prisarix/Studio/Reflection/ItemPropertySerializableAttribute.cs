using System;

namespace Prisarix.Studio.Reflection
{
	/// <summary>
	/// Marks a property that <see cref="ItemSerializer"/> writes and reads with its item. Only
	/// writable properties are restored on load.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class ItemPropertySerializableAttribute : Attribute
	{
		/// <summary>
		/// Name under which the value is stored; the property name when not set.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The property is kept only to read old files: it is not written, and a value read into
		/// it is reported rather than used.
		/// </summary>
		public bool Obsolete { get; set; }
	}
}
