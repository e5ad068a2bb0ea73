/*
 * Extension helpers that pick design-time editors and type converters. GetConvertor maps bool,
 * double and registered enums to specific converters. For other types it asks TypeDescriptor, then
 * swaps the generic collection, base and reference converters for project converters.
 * GetReflectionConvertor reads per-property converter attributes instead of the property's type.
 */
namespace Prisarix.Reflection
{
	using System;
	using System.ComponentModel;
	using System.Linq;
	using System.Reflection;
	using Design;
	using Kit.Editors;

	public static class ReflectionUtils
	{
		public static object GetEditor(this Type type)
		{
			return type.GetEditor(DefaultEditor.DefaultEditorBaseType);
		}
		
		public static object GetEditor(this Type type, Type baseType)
		{
			return TypeDescriptor.GetEditor(type, baseType);
		}
		
		public static TypeConverter GetConvertor(this Type type)
		{
			TypeConverter converter = null;

			if (type == typeof(bool))
			{
				converter = new BoolConverter();
			}
			else if (type == typeof(double))
			{
				converter = new Utils.Reflection.DoubleConverter();
			}
			else if (type.IsEnum)
			{
				// An enum whose type has no registered manager gets a null converter.
				if (EnumManager.IsExistManager(type))
				{
					converter = new EnumTypeConverter(type);
				}
			}
			else
			{
				converter = TypeDescriptor.GetConverter(type);
				
				// These comparisons use exact types, so a subclass of CollectionConverter such as
				// ArrayConverter is kept as TypeDescriptor returned it.
				if (converter.GetType() == typeof(CollectionConverter))
				{
					converter = new CollectionPropertyDescriptor.CustomArrayConverter();
				}
				else if (converter.GetType() == typeof(TypeConverter) || converter.GetType() == typeof(ReferenceConverter))
				{
					converter = new PropertySorterConverter();
				}
			}

			return converter;
		}

		public static TypeConverter GetReflectionConvertor(this PropertyInfo itemProperty)
		{
			// The converter type on the first PropertyAttribute takes precedence. Otherwise the
			// first TypeConverterAttribute with a non-empty name is used, and the method returns
			// null when neither applies.
			if (itemProperty.GetCustomAttributes(typeof(PropertyAttribute), true).FirstOrDefault() is PropertyAttribute attr)
			{
				if (attr.TypeConverter != null)
				{
					return Activator.CreateInstance(attr.TypeConverter) as TypeConverter;
				}
			}

			if (itemProperty.GetCustomAttributes(typeof(TypeConverterAttribute), true).FirstOrDefault() is TypeConverterAttribute converterAttribute)
			{
				if (!string.IsNullOrEmpty(converterAttribute.ConverterTypeName))
				{
					return Activator.CreateInstance(Type.GetType(converterAttribute.ConverterTypeName)) as TypeConverter;
				}
			}

			return null;
		}
	}
}
