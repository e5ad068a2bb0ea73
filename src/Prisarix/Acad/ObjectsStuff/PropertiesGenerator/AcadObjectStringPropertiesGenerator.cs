/*
 * Builds the printable field list for a CAD object. Each property exposed by the object's custom
 * type descriptor becomes a name, display name, category and value string. The properties of the
 * referenced database record are added with a category prefix, and user-mapped fields can be
 * appended after them. Values are converted through each property's type converter, with a context
 * that answers only for the property and its owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Acad.ObjectsStuff.PropertiesMapping;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.Utils;

namespace Prisarix.Acad.ObjectsStuff.PropertiesGenerator
{
	/// <summary>
	/// Инкапсулирует процесс получения списка дополнительных печатных полей для ккадового объекта.
	/// </summary>
	[Component]
	public sealed class AcadObjectStringPropertiesGenerator : IAcadObjectStringPropertiesGenerator
	{
		private readonly IDatabaseProxyComponent _databaseProxyComponent;
		private readonly IAcadObjectUserMapStringPropertiesGenerator _userMappingFields;

			/// <summary>
			/// Создаёт экземпляр класса
			/// </summary>
		public AcadObjectStringPropertiesGenerator(IDatabaseProxyComponent databaseProxyComponent, IAcadObjectUserMapStringPropertiesGenerator userMappingFields)
		{
			Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, "databaseProxyComponent");
			_databaseProxyComponent = databaseProxyComponent;
			_userMappingFields = userMappingFields;
		}

		public IReadOnlyList<T> GetProperties<T>(object obj) where T : StringPropertyData, new()
		{
			Guard.ThrowIf.Argument.IsNull(obj, "obj");
			var list = new List<T>();
			// The object's own properties come first, with no category prefix.
			list.AddRange(InnerGetProperties<T>(obj, string.Empty));
			// Only IRefToDb objects with a non-null reference add the database record's
			// properties.
			var refToDb = (obj as IRefToDb)?.RefToDb;
			if (refToDb != null)
			{
				// The record is fetched by the type of the reference and its DbId. The record's
				// categories get the localized "reference data" prefix so they stay apart from the
				// object's own.
				list.AddRange(InnerGetProperties<T>(_databaseProxyComponent.GetDataObject(refToDb.GetType(), refToDb.DbId), DataBaseLocalizationDictionary.ДанныеСправочника.GetLocalizedString()));
			}

			return list;
		}

		public IReadOnlyList<T> GetProperties<T>(string objectId, object obj) where T : StringPropertyData, new()
		{
			// Without user mapping for this id, the result is exactly the plain property list.
			if (!_userMappingFields.ContainsFieldsFor(objectId))
			{
				return GetProperties<T>(obj);
			}

			var objectProperties = GetProperties<T>(obj).ToList();
			// Mapped fields are built from the object's property list and appended after it, so
			// the plain properties keep their order at the front.
			var properties = _userMappingFields.GetProperties<T>(objectId, objectProperties);
			return objectProperties.Concat(properties).ToList();
		}
		
		private IEnumerable<T> InnerGetProperties<T>(object obj, string categoryPrefix) where T : StringPropertyData, new()
		{
			var properties = new List<T>();
			// A null object, such as a record the proxy did not return, adds no properties.
			if (obj == null)
			{
				return properties;
			}

			// The descriptor is built by reflection from the object and the flag true. Anything
			// that is not an ICustomTypeDescriptor gives an empty list.
			var objectTypeDescriptor = Activator.CreateInstance(typeof(ObjectTypeDescriptor), obj, true);
			var customTypeDesc = objectTypeDescriptor as ICustomTypeDescriptor;
			if (customTypeDesc == null)
			{
				return properties;
			}

			// Only CustomPropertyDescriptor entries are turned into fields, and other descriptors
			// are skipped.
			properties.AddRange(customTypeDesc.GetProperties().OfType<CustomPropertyDescriptor>().Select(propDescriptor =>
			{
				var stringPropertyData = new T();
				// Names are upper-cased, so "Length" becomes "LENGTH".
				stringPropertyData.Name = propDescriptor.Name.ToUpper();
				stringPropertyData.DisplayName = GetScreenedString(propDescriptor.DisplayName);
				//Метод не работает для категорий на англицком, поэтому вот так
				stringPropertyData.Category = GetScreenedString(string.IsNullOrEmpty(categoryPrefix)
					? propDescriptor.Category
					: categoryPrefix + ": " + propDescriptor.Category);
				stringPropertyData.Value = GetStringValue(propDescriptor, customTypeDesc);
				return stringPropertyData;
			}));
			return properties;
		}

		private static string GetScreenedString(string property)
		{
			// Single quotes become double quotes, so It's becomes It"s.
			return property.Replace("'", "\"");
		}

		public static string GetStringValue(PropertyDescriptor propDescriptor, ICustomTypeDescriptor customTypeDesc)
		{
			try
			{
				// The value is read from the owner the descriptor reports, which is not always the
				// descriptor object itself.
				var propValue = propDescriptor.GetValue(customTypeDesc.GetPropertyOwner(propDescriptor));
				var resStr = string.Empty;
				if (propValue != null)
				{
					//Скопировано из ItemToStringConverter
					resStr = propDescriptor.Converter == null
						? propValue.ToString()
						: propDescriptor.Converter.ConvertToString(
							new TypeDescriptorContext(propDescriptor, customTypeDesc), propValue);
				}

				return resStr;
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Реализует интерфейс контекста типов.
		/// </summary>
		private sealed class TypeDescriptorContext : ITypeDescriptorContext
		{
			public TypeDescriptorContext(PropertyDescriptor property, ICustomTypeDescriptor typeDescriptor)
			{
				PropertyDescriptor = property;
				_typeDescriptor = typeDescriptor;
			}

			public object GetService(Type serviceType)
			{
				throw new NotSupportedException();
			}

			public bool OnComponentChanging()
			{
				throw new NotSupportedException();
			}

			public void OnComponentChanged()
			{
				throw new NotSupportedException();
			}

			public IContainer Container
			{
				get { throw new NotSupportedException(); }
			}

			public object Instance
			{
				get
				{
					// For ImageSource-typed properties, Instance is the property's value. For all
					// others it is the type descriptor.
					return typeof(System.Windows.Media.ImageSource).IsAssignableFrom(PropertyDescriptor.PropertyType)
						? PropertyDescriptor.GetValue(_typeDescriptor.GetPropertyOwner(PropertyDescriptor))
						: _typeDescriptor;
				}
			}

			public PropertyDescriptor PropertyDescriptor { get; }

			private readonly ICustomTypeDescriptor _typeDescriptor;
		}
	}
}
