using System;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Reflection
{
	/// <summary>
	/// Describes one serializable item class: its registered name and the properties the serializer
	/// writes.
	/// </summary>
	public class SerializableItemType : Item, IObjectProvider<Type>
	{
		public SerializableItemType()
		{
			Properties = new List<PropertyInfo>();
		}

		/// <summary>
		/// Получить или задать тип объекта
		/// </summary>
		public Type Object { get; set; }

		/// <summary>
		/// Список всех сериализуемых свойств
		/// </summary>
		public List<PropertyInfo> Properties { get; private set; }
	}
}
