/*
 * ResourceItem is one row of a resource-string table; its column attributes name and label each
 * column. SubPropertyAttribute marks a property or field whose value ReflectionItemType flattens
 * into the parent type's property list.
 */
namespace Prisarix.Reflection
{
	using System;
	using System.Resources;

	public class ResourceItem
	{
		public ResourceItem(System.Collections.DictionaryEntry dictionaryEntry)
		{
			// Both key and value are stored as their ToString text.
			Ident = dictionaryEntry.Key.ToString();
			Value = dictionaryEntry.Value.ToString();
		}

		public ResourceItem(string ident, string value)
		{
			Ident = ident;
			Value = value;
		}

		public ResourceItem()
		{
		}

		[ColumnInfo(Name = "Ident", Text = "Ident")]
		public string Ident { get; set; }

		[ColumnInfo(Name = "OrigString", Text = "OrigString")]
		public string Value { get; set; }

		[ColumnInfo(Name = "EngString", Text = "EngString")]
		public string EngString { get; set; }

		[ColumnInfo(Name = "LocalizedString", Text = "LocalizedString")]
		public string LocalizedString { get; set; }

		[ColumnInfo(Name = "Comment", Text = "Comment")]
		public string Comment { get; set; }

		public override string ToString()
		{
			// The item is shown by its identifier.
			return Ident;
		}
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class SubPropertyAttribute : ItemAttribute
	{
		public SubPropertyAttribute()
		{
		}

		/// <summary>
		/// BuildOwnProperties passes this flag on as the read-only state of the flattened entries.
		/// </summary>
		public bool IsReadOnly { get; set; }
	}
}
