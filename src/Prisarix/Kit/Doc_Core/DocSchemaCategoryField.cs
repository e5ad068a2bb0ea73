using System;
using System.Collections.Generic;
using System.Text;
using Prisarix.Studio.Utils;

namespace Prisarix.Kit.Doc_Core
{
	/// <summary>
	/// A field of a chapter that has no table of its own: its value is the text of the column of
	/// that name in the sub-table whose type fits the record, made from the column's mask.
	/// </summary>
	public sealed class DocSchemaCategoryField : DocSchemaTableField
	{
		private readonly Dictionary<Type, List<MaskPart>> _subGroupFields;

		/// <summary>
		/// Makes the field from the column masks of the sub-tables, keyed by the sub-table type.
		/// </summary>
		public DocSchemaCategoryField(Dictionary<Type, List<MaskPart>> subGroupFields)
		{
			_subGroupFields = subGroupFields ?? throw new ArgumentNullException(nameof(subGroupFields));
		}

		/// <summary>
		/// The column text for <paramref name="obj"/>: plain mask parts as they are, value parts as
		/// the values of their fields. Null when no sub-table fits the record.
		/// </summary>
		public override object GetValue(object obj)
		{
			if (obj == null)
			{
				return null;
			}

			foreach (var pair in _subGroupFields)
			{
				if (!pair.Key.IsInstanceOfType(obj))
				{
					continue;
				}

				var text = new StringBuilder();
				foreach (var maskPart in pair.Value)
				{
					if (!maskPart.IsValue)
					{
						text.Append(maskPart.Part);
					}
					else if (maskPart.Tag is DocSchemaTableField field)
					{
						text.Append(field.GetValue(obj));
					}
				}

				return text.ToString();
			}

			return null;
		}
	}
}
