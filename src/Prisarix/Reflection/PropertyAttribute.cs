using System;
using Prisarix.Studio.Forms;

// ReSharper disable once CheckNamespace
namespace Prisarix.Reflection
{
    /// <summary>
    /// Order defaults to -1 and IsEditableInGroup to true. ItemType, when set, replaces the element
    /// type a collection property would infer from its declared type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class PropertyAttribute : ItemViewableAttribute
	{
		public PropertyAttribute()
		{
		}

		/// <summary>
		/// Sets the text and the category; callers name the arguments Text: and Category:.
		/// </summary>
		public PropertyAttribute(object Text, object Category)
		{
			this.Text = Text;
			this.Category = Category;
		}

		public int Order { get; set; } = -1;

		public Type ItemType { get; set; }

		public Type EditorType { get; set;}

		public Type TypeConverter { get; set; }

		public bool IsEditableInGroup { get; set; } = true;

		public Type PropertyImageProviderType { get; set;}

		public bool HasResetMenuItem { get; set; }

		public bool ChildrenReadOnly { get; set; }
	}
}
