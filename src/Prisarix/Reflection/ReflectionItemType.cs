/*
 * Builds a property model of a CLR type for a property-editing UI. The constructor takes the name,
 * text, visibility, category and platform data from the first TypeAttribute, localizing the texts,
 * or uses the bare type name when there is none; it also picks the type's editor and converter.
 * The constructor leaves the property lists empty, so callers fill them with BuildOwnProperties
 * and BuildExtensionProperties. Each public property with exactly a PropertyAttribute becomes a
 * collection, reference or simple entry. A property marked with SubPropertyAttribute, and each
 * extension type, is flattened: a hidden reference entry is added, followed by every property of
 * the type it references.
 */
namespace Prisarix.Reflection
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Reflection;
	using Kit.Editors;
	using Kit.Reflection;
	using Platform.Localization;

	internal sealed class ReflectionItemType : ItemType
	{
		/// <summary>
		/// The described type; Type, IsTypeAssignableFrom and CreateInstance all read it.
		/// </summary>
		private readonly Type _type;

		/// <summary>
		/// Flat list exposed as ItemPropertes. It holds the direct entries, and for each flattened
		/// sub-property the hidden reference plus all of its referenced type's properties. Children
		/// receives only the direct entries and the hidden references.
		/// </summary>
		private readonly List<IItemProperty> _itemProperties = new();

		public ReflectionItemType(Type type)
		{
			Editor = type.GetEditor();
			TypeConverter = type.GetConvertor();
			// Inherited attributes are included, and only the first one found is used.
			var attributes = type.GetCustomAttributes(typeof(TypeAttribute), true) as TypeAttribute[];

			if (attributes is {Length: not 0})
			{
				Name = attributes[0].Name;
				Text = LocalizationManager.Localize(attributes[0].Text);
				IsVisible = attributes[0].Visible;
				Description = LocalizationManager.Localize(attributes[0].Description);
				Category = LocalizationManager.Localize(attributes[0].Category);
				Tab = LocalizationManager.Localize(attributes[0].Tab);
				CadPlatform = attributes[0].CadPlatform;
				Application = attributes[0].Application;
				ExceptApplication = attributes[0].ExceptApplication;
			}
			else
			{
				// Without a TypeAttribute, Name and Text both become the bare type name and the
				// other metadata keeps its defaults.
				Name = Text = type.Name;
			}

			_type = type;
		}

		/// <summary>
		/// A property that has a SubPropertyAttribute is flattened first and then also passed to
		/// BuildProperty, which adds a second, direct entry only if the property also carries a
		/// PropertyAttribute.
		/// </summary>
		public void BuildOwnProperties(GetSubPropertyValue getSubPropertyValue, bool isReadOnly = false)
		{
			foreach (var curProp in Type.GetProperties())
			{
				var subPropInfoAtribVals = (SubPropertyAttribute[])curProp.GetCustomAttributes(typeof(SubPropertyAttribute), true);

				if (subPropInfoAtribVals.Length != 0)
				{
					// The read-only flag of a flattened entry comes from the attribute, not from
					// this method's isReadOnly argument.
					BuilSubProperty(curProp, subPropInfoAtribVals[0].IsReadOnly, getSubPropertyValue);
				}

				BuildProperty(curProp, isReadOnly);
			}
		}

		public void BuildExtensionProperties(GetSubPropertyValue getSubPropertyValue)
		{
			foreach (var extension in TypeExtensionUtils.ExtensionTypesService.GetExtensionTypes(Type))
			{
				BuildFakeSubProperty(extension, getSubPropertyValue);
			}
		}

		private void BuildFakeSubProperty(Type extension, GetSubPropertyValue getSubPropertyValue)
		{
			// Each extension type is wrapped under a prefixed name, so an extension type named Foo
			// becomes "extended_Foo", and is flattened as a writable sub-property.
			var extendedPropInfo = new ExtendedPropInfo("extended_" + extension.Name, extension);
			BuilSubProperty(extendedPropInfo, false, getSubPropertyValue);
		}

		/// <summary>
		/// The runtime value returned by the callback takes precedence over the declared type. For
		/// example, a property declared as an interface is judged by its value's concrete class.
		/// Value types and string are skipped, so they add nothing.
		/// </summary>
		public void BuilSubProperty(PropertyInfo curProp, bool isReadOnly, GetSubPropertyValue getSubPropertyValue)
		{
			var propertyType = curProp.PropertyType;
			var propValue = getSubPropertyValue?.Invoke(curProp);

			if (propValue != null)
			{
				propertyType = propValue.GetType();
			}

			if (!IsComplex(propertyType))
			{
				return;
			}
			
			var itemPropertyReference = CreateItemPropertyReference(curProp, subProperty: true, getSubPropertyValue);
			// The reference entry itself is hidden, and its referenced properties are listed in
			// its place.
			itemPropertyReference.Visible = false;
			_itemProperties.Add(itemPropertyReference);
			itemPropertyReference.SubProperty = true;
			// The read-only flag can only be raised here, never cleared, so an entry that is
			// already read-only stays read-only.
			if (!itemPropertyReference.IsReadOnly)
			{
				itemPropertyReference.IsReadOnly = isReadOnly;
			}

			Children.Add(itemPropertyReference);

			// The same raise-only rule is applied to each property of the referenced type. This
			// changes the property objects that belong to that reference type.
			foreach (var prop in itemPropertyReference.ReferenceType.ItemPropertes)
			{
				if (!prop.IsReadOnly)
				{
					prop.IsReadOnly = isReadOnly;
				}
			}

			// The referenced properties join this type's flat list but not Children.
			_itemProperties.AddRange(itemPropertyReference.ReferenceType.ItemPropertes);
		}
		
		public void BuildProperty(PropertyInfo curProp, bool isReadOnly = false)
		{
			// Only attributes whose exact runtime type is PropertyAttribute count, so subclasses
			// are ignored. If several match, the last one wins, and a property with none of them
			// is not added.
			if (curProp.GetCustomAttributes(typeof(PropertyAttribute), true) is PropertyAttribute[] propInfoAtribVals1 && propInfoAtribVals1.Length != 0)
			{
				PropertyAttribute propInfoAtribVal = null;

				foreach (PropertyAttribute item in propInfoAtribVals1)
				{
					if (item.GetType() == typeof(PropertyAttribute))
					{
						propInfoAtribVal = item;
					}
				}

				if (propInfoAtribVal != null)
				{
					ReflectionItemProperty reflectionItemProperty;

					// Collections are tested before IsComplex because collection types are classes
					// too and would otherwise become references.
					if (IsCollection(curProp.PropertyType))
					{
						reflectionItemProperty = CreateReflectionItemPropertyCollection(curProp, propInfoAtribVal);
					}
					else if (IsComplex(curProp.PropertyType))
					{
						// The attribute's ChildrenReadOnly flag becomes the read-only argument for
						// the reference.
						reflectionItemProperty = CreateItemPropertyReference(curProp, propInfoAtribVal.ChildrenReadOnly);
					}
					else
					{
						reflectionItemProperty = CreateItemProperty(curProp);
					}

					reflectionItemProperty.Category = LocalizationManager.Localize(propInfoAtribVal.Category);
					reflectionItemProperty.Tab = LocalizationManager.Localize(propInfoAtribVal.Tab);
					reflectionItemProperty.CadPlatform = propInfoAtribVal.CadPlatform;
					reflectionItemProperty.Application = propInfoAtribVal.Application;
					reflectionItemProperty.ExceptApplication = propInfoAtribVal.ExceptApplication;
					reflectionItemProperty.Name = propInfoAtribVal.Name;

					// An empty or null Name in the attribute falls back to the CLR property name.
					if (string.IsNullOrEmpty(reflectionItemProperty.Name))
					{
						reflectionItemProperty.Name = curProp.Name;
					}

					reflectionItemProperty.Text = LocalizationManager.Localize(propInfoAtribVal.Text);
					reflectionItemProperty.IsVisible = propInfoAtribVal.Visible;
					reflectionItemProperty.Description = LocalizationManager.Localize(propInfoAtribVal.Description);
					// The entry is read-only if either the attribute or the caller asks for it.
					reflectionItemProperty.IsReadOnly = propInfoAtribVal.ReadOnly || isReadOnly;
					reflectionItemProperty.IsEditableInGroup = propInfoAtribVal.IsEditableInGroup;
					reflectionItemProperty.Visible = propInfoAtribVal.Visible;
					reflectionItemProperty.HasResetMenuItem = propInfoAtribVal.HasResetMenuItem;

					if (propInfoAtribVal.PropertyImageProviderType != null)
					{
						reflectionItemProperty.PropertyImageProvider = Activator.CreateInstance(propInfoAtribVal.PropertyImageProviderType) as IPropertyImageProvider;
					}

					// An EditorType on the PropertyAttribute takes precedence over a
					// System.ComponentModel EditorAttribute. The latter is resolved by name
					// through Type.GetType, which returns null when the name cannot be found.
					if (propInfoAtribVal.EditorType != null)
					{
						reflectionItemProperty.EditorType = propInfoAtribVal.EditorType;
					}
					else
					{
						if (curProp.GetCustomAttributes(typeof(System.ComponentModel.EditorAttribute), true) is EditorAttribute[] editorAttributes && editorAttributes.Length != 0)
						{
							var type = Type.GetType(editorAttributes[0].EditorTypeName);
							reflectionItemProperty.EditorType = type;
						}
					}

					// Same precedence for converters: the PropertyAttribute's converter type
					// first, then the first TypeConverterAttribute, created by name.
					if (propInfoAtribVal.TypeConverter != null)
					{
						reflectionItemProperty.TypeConverter = Activator.CreateInstance(propInfoAtribVal.TypeConverter) as TypeConverter;
					}
					else
					{
						if (curProp.GetCustomAttributes(typeof(TypeConverterAttribute), true) is TypeConverterAttribute[] typeConverters && typeConverters.Length != 0)
						{
							var type = Type.GetType(typeConverters[0].ConverterTypeName);
							reflectionItemProperty.TypeConverter = Activator.CreateInstance(type) as TypeConverter;
						}
					}

					// A property named exactly "DbId" that still has no converter gets a plain
					// base TypeConverter.
					if (curProp.Name == "DbId" && reflectionItemProperty.TypeConverter == null)
					{
						reflectionItemProperty.TypeConverter = new TypeConverter();
					}
					
					// Direct entries go into both the flat list and Children.
					_itemProperties.Add(reflectionItemProperty);
					Children.Add(reflectionItemProperty);
				}
			}
		}

		private ReflectionItemProperty CreateItemProperty(PropertyInfo curProp)
		{
			return new ReflectionItemProperty(curProp);
		}

		private ReflectionItemPropertyReference CreateItemPropertyReference(PropertyInfo curProp, bool isReadOnly)
		{
			return CreateItemPropertyReference(curProp, false, null, isReadOnly);
		}

		private ReflectionItemPropertyReference CreateItemPropertyReference(PropertyInfo curProp, bool subProperty, GetSubPropertyValue getSubPropertyValue, bool isReadOnly = false)
		{
			return new ReflectionItemPropertyReference(curProp, subProperty, getSubPropertyValue, isReadOnly);
		}

		private ReflectionItemPropertyCollection CreateReflectionItemPropertyCollection(PropertyInfo curProp, PropertyAttribute a)
		{
			return new ReflectionItemPropertyCollection(curProp, a);
		}

		/// <summary>
		/// True for a type that is exactly IList&lt;T&gt;, or for any type implementing the
		/// non-generic ICollection. For example, List&lt;int&gt; and arrays give true, while
		/// IEnumerable&lt;int&gt; gives false.
		/// </summary>
		private static bool IsCollection(Type type)
		{
			if (type.IsGenericType && (type == typeof(IList<>).MakeGenericType(new[] { type.GetGenericArguments()[0] })))
			{
				return true;
			}

			return typeof(System.Collections.ICollection).IsAssignableFrom(type);
		}

		/// <summary>
		/// True for classes and interfaces except string. Structs, enums and primitives give false.
		/// </summary>
		private static bool IsComplex(Type type)
		{
			return (type.IsClass || type.IsInterface) && type != typeof(string);
		}

		public override Type Type => _type;

		public override bool IsTypeAssignableFrom(Type type)
		{
			// Returns false when no type is set; otherwise it gives, for example, true for a
			// subclass of _type.
			return _type != null && _type.IsAssignableFrom(type);
		}

		public override object CreateInstance()
		{
			// Activator.CreateInstance needs a public parameterless constructor on _type.
			return Activator.CreateInstance(_type);
		}

		public override List<IItemProperty> ItemPropertes => _itemProperties;
	}
}
