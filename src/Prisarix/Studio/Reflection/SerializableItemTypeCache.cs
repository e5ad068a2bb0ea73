using System;
using System.Collections.Generic;

namespace Prisarix.Studio.Reflection
{
	/// <summary>
	/// Global registry mapping item classes to their serializable description; lookup by name scans
	/// all entries.
	/// </summary>
	public class SerializableItemTypeCache
	{
		/// <summary>
		/// Таблица, в которую заносятся классы нативных типов и их описание.
		/// </summary>
		private static Dictionary<Type, SerializableItemType> SerializableTypes { get; } = new();

		/// <summary>
		/// Занести в таблицу информацию об объекте, его типе
		/// </summary>
		/// <param name="serializableItemType"></param>
		public static void Add(SerializableItemType serializableItemType)
		{
			// Registering the same type twice throws, because Dictionary.Add rejects duplicate
			// keys.
			SerializableTypes.Add(serializableItemType.Object, serializableItemType);
		}

		/// <summary>
		/// Получить сериализуемый тип по названию
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static SerializableItemType? GetKitItemType(string name)
		{
			foreach (KeyValuePair<Type, SerializableItemType> objTypePair in SerializableTypes)
			{
				// Lookup by name is linear and returns the first match, so registered names should
				// be unique.
				if (objTypePair.Value.Name == name)
					return objTypePair.Value;
			}
			return null;
		}

		/// <summary>
		/// Получить сериализуемый тип по типу
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static SerializableItemType? GetKitItemType(Type type)
		{
			SerializableTypes.TryGetValue(type, out var result);
			return result;
		}

	}
}
