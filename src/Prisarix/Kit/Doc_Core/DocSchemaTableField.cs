using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.NoteCore;
using Prisarix.Studio.Tree;

namespace Prisarix.Kit.Doc_Core
{
	/// <summary>
	/// A field of a schema table: a property of the table's records that a mask names as
	/// &lt;PathName&gt;. A field under another field is a property of that field's value; its path
	/// name is the parent's path name, a dot and its own name.
	/// </summary>
	public class DocSchemaTableField : Prisarix.Studio.Tree.ItemComposite, IMaskField
	{
		/// <summary>
		/// Makes the field of <paramref name="propertyInfo"/>, named after the property and
		/// captioned with the attribute's text.
		/// </summary>
		public DocSchemaTableField(PropertyInfo propertyInfo, ItemAttribute attribute)
		{
			PropertyInfo = propertyInfo ?? throw new ArgumentNullException(nameof(propertyInfo));
			Attribute = attribute;
			Name = propertyInfo.Name;
			var text = attribute?.Text == null ? null : LocalizationManager.Localize(attribute.Text);
			Text = string.IsNullOrEmpty(text) ? propertyInfo.Name : text;
		}

		/// <summary>
		/// A field that stands for no single property; its value is worked out by the derived class.
		/// </summary>
		protected DocSchemaTableField()
		{
		}

		/// <summary>
		/// The property of the record, or null for a field without one.
		/// </summary>
		public PropertyInfo PropertyInfo { get; }

		/// <summary>
		/// The field attribute of the property, or null for a field without one.
		/// </summary>
		public ItemAttribute Attribute { get; }

		public override IEnumerable<Enum> Images
			=> new List<Enum> { HazSubList ? Platform.Images.ListBullets : Platform.Images.Column };

		/// <summary>
		/// Whether the value is a list of objects, so the field can serve as the object list of a
		/// note.
		/// </summary>
		public bool HazSubList
		{
			get
			{
				var type = PropertyInfo?.PropertyType;
				if (type == null || type == typeof(string))
				{
					return false;
				}

				return typeof(IList).IsAssignableFrom(type)
				       || type.GetCustomAttributes(typeof(NoteChildrenAttribute), true).Length != 0;
			}
		}

		#region IMaskField

		public string PathName => Parent is DocSchemaTableField parentField ? parentField.PathName + "." + Name : Name;

		public string Suffix => ">";

		public string Prefix => "<";

		#endregion

		/// <summary>
		/// The path of captions of the field, parted as <see cref="PathName"/> is.
		/// </summary>
		internal string TextPath => Parent is DocSchemaTableField parentField ? parentField.TextPath + "." + Text : Text;

		/// <summary>
		/// Value of the field for the record <paramref name="obj"/>: the property's value, read
		/// from the value of the parent field for a nested field. Null when a value on the way is
		/// null or not of the type that declares the property.
		/// </summary>
		public virtual object GetValue(object obj)
		{
			var owner = Parent is DocSchemaTableField parentField ? parentField.GetValue(obj) : obj;
			if (owner == null || PropertyInfo == null || !PropertyInfo.DeclaringType.IsInstanceOfType(owner))
			{
				return null;
			}

			return PropertyInfo.GetValue(owner, null);
		}
	}
}
