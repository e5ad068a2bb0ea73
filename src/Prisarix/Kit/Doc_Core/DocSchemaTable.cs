using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;

namespace Prisarix.Kit.Doc_Core
{
	/// <summary>
	/// A table of a document schema: an object type that carries a schema table attribute, with
	/// its fields, the public properties that carry one of the schema's field attributes, as
	/// children. A field whose type has fields of its own holds them as its children, so masks can
	/// name nested values.
	/// </summary>
	public sealed class DocSchemaTable : Prisarix.Studio.Tree.ItemComposite
	{
		/// <summary>
		/// How deep fields of fields are followed; deeper values are not offered.
		/// </summary>
		private const int MaxFieldDepth = 3;

		private List<DocSubPatternAttribute> _subPatternAttributes;

		/// <summary>
		/// The attribute that made the type a table.
		/// </summary>
		public DocSchemaTableAttribute TableAttribute { get; set; }

		/// <summary>
		/// The object type of the table's records.
		/// </summary>
		public Type TableType { get; set; }

		public override IEnumerable<Enum> Images => new List<Enum> { Platform.Images.Table };

		/// <summary>
		/// Sub-patterns declared on the table type: the structures a record of the table can be
		/// broken down into.
		/// </summary>
		public List<DocSubPatternAttribute> SubPatternAttributes
		{
			get
			{
				if (_subPatternAttributes == null)
				{
					_subPatternAttributes = TableType == null
						? new List<DocSubPatternAttribute>()
						: TableType.GetCustomAttributes(typeof(DocSubPatternAttribute), true).Cast<DocSubPatternAttribute>().ToList();
				}

				return _subPatternAttributes;
			}
		}

		/// <summary>
		/// Whether records of the table can be broken down by a sub-pattern.
		/// </summary>
		public bool HasSubstructure => SubPatternAttributes.Count > 0;

		/// <summary>
		/// Names the table after its attribute (or its type when the attribute has no name) and
		/// makes its fields from the properties that carry one of <paramref name="fieldAttributes"/>;
		/// the first attribute type found on a property decides.
		/// </summary>
		public void Build(List<Type> fieldAttributes)
		{
			if (TableType == null)
			{
				throw new InvalidOperationException("The table type is not set.");
			}

			Name = string.IsNullOrEmpty(TableAttribute?.Name) ? TableType.Name : TableAttribute.Name;
			var text = TableAttribute?.Text == null ? null : LocalizationManager.Localize(TableAttribute.Text);
			Text = string.IsNullOrEmpty(text) ? Name : text;

			Children.Clear();
			foreach (var field in BuildFields(TableType, fieldAttributes, new List<Type> { TableType }, 1))
			{
				Children.Add(field);
			}
		}

		/// <summary>
		/// The field with the path name <paramref name="pathName"/>, at any depth; a field can also
		/// be named by the path of its captions. Null when the table has no such field.
		/// </summary>
		public DocSchemaTableField GetTableField(string pathName)
		{
			if (string.IsNullOrEmpty(pathName))
			{
				return null;
			}

			var fields = AllFields().ToList();
			return fields.FirstOrDefault(field => field.PathName == pathName)
			       ?? fields.FirstOrDefault(field => field.TextPath == pathName);
		}

		/// <summary>
		/// Public properties of <paramref name="type"/>; for an interface those of the interfaces it
		/// derives from too, which reflection leaves out.
		/// </summary>
		public static PropertyInfo[] GetPublicProperties(Type type)
		{
			if (!type.IsInterface)
			{
				return type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
			}

			var properties = new List<PropertyInfo>();
			var considered = new HashSet<Type>();
			var queue = new Queue<Type>();
			considered.Add(type);
			queue.Enqueue(type);
			while (queue.Count > 0)
			{
				var subType = queue.Dequeue();
				foreach (var subInterface in subType.GetInterfaces())
				{
					if (considered.Add(subInterface))
					{
						queue.Enqueue(subInterface);
					}
				}

				foreach (var property in subType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
				{
					if (properties.All(known => known.Name != property.Name))
					{
						properties.Add(property);
					}
				}
			}

			return properties.ToArray();
		}

		private IEnumerable<DocSchemaTableField> AllFields()
		{
			var stack = new Stack<IItem>(Children.Reverse());
			while (stack.Count > 0)
			{
				var item = stack.Pop();
				if (item is DocSchemaTableField field)
				{
					yield return field;
					foreach (var child in field.Children.Reverse())
					{
						stack.Push(child);
					}
				}
			}
		}

		/// <summary>
		/// Fields of <paramref name="type"/>. <paramref name="path"/> holds the types from the table
		/// down to this one, so a type that refers back to itself is not followed again.
		/// </summary>
		private static List<DocSchemaTableField> BuildFields(Type type, List<Type> fieldAttributes, List<Type> path, int depth)
		{
			var fields = new List<DocSchemaTableField>();
			foreach (var property in GetPublicProperties(type))
			{
				var attribute = FindFieldAttribute(property, fieldAttributes);
				if (attribute == null)
				{
					continue;
				}

				var field = new DocSchemaTableField(property, attribute);
				var propertyType = property.PropertyType;
				if (depth < MaxFieldDepth && !field.HazSubList && IsStructure(propertyType) && !path.Contains(propertyType))
				{
					path.Add(propertyType);
					foreach (var subField in BuildFields(propertyType, fieldAttributes, path, depth + 1))
					{
						field.Children.Add(subField);
					}

					path.Remove(propertyType);
				}

				fields.Add(field);
			}

			return fields;
		}

		private static ItemAttribute FindFieldAttribute(PropertyInfo property, List<Type> fieldAttributes)
		{
			if (fieldAttributes == null)
			{
				return null;
			}

			foreach (var attributeType in fieldAttributes)
			{
				var attributes = property.GetCustomAttributes(attributeType, true);
				if (attributes.Length > 0)
				{
					return attributes[0] as ItemAttribute;
				}
			}

			return null;
		}

		/// <summary>
		/// Whether values of <paramref name="type"/> may have fields of their own.
		/// </summary>
		private static bool IsStructure(Type type)
		{
			return (type.IsClass || type.IsInterface) && type != typeof(string) && type != typeof(object) && !type.IsArray;
		}
	}
}
