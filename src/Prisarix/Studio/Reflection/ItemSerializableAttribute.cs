using System;

namespace Prisarix.Studio.Reflection
{
	/// <summary>
	/// Marks an item class that <see cref="ItemSerializer"/> writes and reads. The serializer uses
	/// the registered name as the element name and looks the class up by it on load.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ItemSerializableAttribute : Attribute
	{
		/// <summary>
		/// Name under which the class is stored; the class name when not set.
		/// </summary>
		public string Name { get; set; }
	}
}
