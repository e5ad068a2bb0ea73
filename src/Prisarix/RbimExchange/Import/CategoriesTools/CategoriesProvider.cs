/*
 * Maps a type string to a built-in category id, using a name table read once from the serializer
 * at construction. The looked-up name is used to read the same-named property of builtInCategories
 * by reflection. GenericModel is returned when the type is unknown, when no such property exists,
 * or when the property does not hold a RevitElementId.
 */
using Prisarix.RBim.RPlatform.General;
using System;
using System.Collections.Generic;

namespace Prisarix.RbimExchange.Import.CategoriesTools
{
	public sealed class CategoriesProvider
	{
		private readonly Dictionary<string, string> _categories;

		public CategoriesProvider(ICategorySerializer serializer)
		{
			Guard.ThrowIf.Argument.IsNull(serializer, "serializer");
			_categories = serializer.Deserialize();
		}
		public RevitElementId GetBuiltInCategory(string type, IBuiltInCategories builtInCategories)
		{
			Guard.ThrowIf.Argument.IsNull(type, "type");
			Guard.ThrowIf.Argument.IsNull(builtInCategories, "builtInCategories");
			if (!_categories.TryGetValue(type, out string categoryName))
			{
				return builtInCategories.GenericModel;
			}
			Type fieldType = builtInCategories.GetType();
			var builtInCategory = fieldType.GetProperty(categoryName)?.GetValue(builtInCategories) as RevitElementId;
			return builtInCategory ?? builtInCategories.GenericModel;
		}
	}
}
