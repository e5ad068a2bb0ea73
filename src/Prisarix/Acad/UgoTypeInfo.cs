using System;
using System.Reflection;
using Prisarix.Acad.Emit;

namespace Prisarix.Acad
{
	/// <summary>
	/// Информация об UGO типе
	/// </summary>
	public sealed class UgoTypeInfo
	{
		/// <summary>
		/// Конструктор класса
		/// </summary>
		public UgoTypeInfo(Type type, UgoTypeAttribute typeAttr, UgoPropertyAttribute[] attrs, PropertyInfo[] props, UgoTypeInfo[] children, UgoPropertyAttribute[] childAttrs, PropertyInfo[] childProps, IPropertySerializerFactory propertySerializerFactory, object objectPrototype)
		{
			Type = type;
			TypeAttr = typeAttr;
			Attrs = attrs;
			Props = props;
			Children = children;
			ChildAttrs = childAttrs;
			ChildProps = childProps;
			Init(objectPrototype, propertySerializerFactory);
		}

		private void Init(object prototype, IPropertySerializerFactory propertySerializerFactory)
		{
			// Attrs and Props are parallel arrays; index i of each describes the same property,
			// and Props must be at least as long as Attrs.
			var length = Attrs.Length;
			Fields = new DF_INFO[length];
			Loaders = new IPropertySerializer[length];

			for (var index = 0; index < length; ++index)
			{
				var ugoPropertyAttribute = Attrs[index];
				var prop = Props[index];
				// Type.Missing marks that the attribute has no default, so the default is read
				// from the prototype instance instead.
				var obj = ugoPropertyAttribute.DefValue == Type.Missing ? prop.GetValue(prototype, new object[0]) : ugoPropertyAttribute.DefValue;
				// Only value types and strings are kept as defaults; reference-type defaults
				// become null so no shared instance is stored.
				if (!(obj is ValueType || obj is string))
				{
					obj = null;
				}

				// Each field records its own index, which matches the position of its serializer
				// in Loaders.
				Fields[index] = new DF_INFO(prop.Name, ugoPropertyAttribute.Type, obj, index);
				Loaders[index] = propertySerializerFactory.Create(Type, prop, ugoPropertyAttribute);
			}

			// Children, ChildProps and ChildAttrs are also parallel arrays indexed by the same
			// child position.
			ChildrenLoaders = new IPropertySerializer[Children.Length];
			for (var index = 0; index < Children.Length; ++index)
				ChildrenLoaders[index] = propertySerializerFactory.CreateForChild(Type, ChildProps[index], ChildAttrs[index], Children[index]);
		}

		/// <summary>
		/// Тип объекта
		/// </summary>
		public Type Type { get; }

		/// <summary>
		/// Аттрибут типа объекта
		/// </summary>
		public UgoTypeAttribute TypeAttr { get; private set; }

		/// <summary>
		/// Аттрибуты свойств типа
		/// </summary>

		public UgoPropertyAttribute[] Attrs { get; }

		/// <summary>
		/// Свойства типа 
		/// </summary>
		public PropertyInfo[] Props { get; }

		/// <summary>
		/// Дочерние объекты 
		/// </summary>
		private UgoTypeInfo[] Children { get; }

		/// <summary>
		/// Аттрибуты дочерних свойств
		/// </summary>
		public UgoPropertyAttribute[] ChildAttrs { get; }

		/// <summary>
		/// Свйоства указывающие на дочерние объекты
		/// </summary>
		public PropertyInfo[] ChildProps { get; }

		/// <summary>
		/// Загрузчики для каждого дочернего объекта
		/// </summary>
		public IPropertySerializer[] ChildrenLoaders { get; private set; }

		/// <summary>
		/// Загрузчики свойств из файла и в файл
		/// </summary>
		public IPropertySerializer[] Loaders { get; private set; }

		/// <summary>
		/// Данные о свойствах типа
		/// </summary>
		public DF_INFO[] Fields { get; private set; }
	}
}
