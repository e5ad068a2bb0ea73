/*
 * Builds text from an object using a mask of literal and value parts, then appends the text
 * produced by child items. Setting Mask parses it into MaskParts and resolves each value part to a
 * field of the inherited schema table, storing that field in the part's Tag. The outcome sets
 * IsMaskValid and then IsPatternValid. Process uses the resolved fields: a mask that is a single
 * double or float field goes through numeric formatting, and any other mask is filled part by
 * part. Parsing is skipped while IsLoading is set, so DoChecking must run afterwards to fill
 * MaskParts.
 */
using Prisarix.Extensions;
using System;
using System.Collections.Generic;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.NoteCore;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Utils;
using Prisarix.Kit.Editors;
using Prisarix.Kit;

namespace Prisarix.Kit.Doc_Core.NoreCore
{
	[ItemSerializable]
	public class NoteStringItem : NotePipelineItem, INoteStringItem
	{
		private string _mask = string.Empty;

		public NoteStringItem()
		{
			Text = Prisarix.Kit.Localization.KitLocalizationDictionary.Строка.GetLocalizedString();
		}

		public List<MaskPart> MaskParts { get; private set; } = new List<MaskPart>();

		public override IEnumerable<Enum> Images
		{
			get { return new List<Enum> { Prisarix.Platform.Images.None }; }
		}

		[PropertyOrder(1)]
		[Property(
			Text = Prisarix.Kit.Localization.KitLocalizationDictionary.Маска,
			EditorType = typeof(Prisarix.Kit.Editors.SelectObjectEditor<Studio.NoteCore.NoteMaskSelector>),
            Category = Prisarix.Kit.Localization.KitLocalizationDictionary.Маска)]
        [ItemPropertySerializable]
		public string Mask
		{
			get { return _mask; }
			set
			{
				_mask = value;
				ParseFieldMask();
			}
		}

		[PropertyOrder(2)]
		[Property(Text = Prisarix.Kit.Localization.KitLocalizationDictionary.КорректныйВвод_, 
                  Category = Prisarix.Kit.Localization.KitLocalizationDictionary.Маска,
                  ReadOnly = true)]
		public bool IsMaskValid { get; set; }

		private void ParseFieldMask()
		{
			// While loading, MaskParts and IsMaskValid keep their previous values. DoChecking
			// repeats the parse once the item is in place.
			if (IsLoading)
			{
				return;
			}

			IsMaskValid = true;
			MaskParts = MaskPart.ParseMask(Mask, "<", ">");

			foreach (var part in MaskParts)
			{
				if (!part.IsValue)
				{
					continue;
				}

				// A value part with no table or no matching field marks the mask invalid. The loop
				// still continues, so every other part gets its Tag.
				if (SchemaTable == null)
				{
					IsMaskValid = false;
					continue;
				}

				var field = SchemaTable.GetTableField(part.Part);
				if (field == null)
				{
					IsMaskValid = false;
				}

				part.Tag = field;
			}

			SetIsPatternValid();
		}

		[PropertyOrder(5)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(Prisarix.Kit.Doc_Core.NoreCore.PropertyVisible.PropertyVisible.NoteStringItemHasChildren))]
        [Property(Text = Prisarix.Kit.Localization.KitLocalizationDictionary.Разделитель, 
                  Category = Prisarix.Kit.Localization.KitLocalizationDictionary.Форматирование)]
        [ItemPropertySerializable]
		public string Splitter { get; set; }

		[PropertyOrder(6)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(Prisarix.Kit.Doc_Core.NoreCore.PropertyVisible.PropertyVisible.NoteStringItemIsNotCeilRoundDigit))]
        [Property(Text = Prisarix.Kit.Localization.KitLocalizationDictionary.КоличествоЗнаковПослеЗапятой, 
                  Category = Prisarix.Kit.Localization.KitLocalizationDictionary.Форматирование)]
        [ItemPropertySerializable]
		public int Precision { get; set; }
		
		[PropertyOrder(7)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(Prisarix.Kit.Doc_Core.NoreCore.PropertyVisible.PropertyVisible.NoteStringItemIsNotCeilRoundDigit))]
        [Property(Text = Prisarix.Kit.Localization.KitLocalizationDictionary.ОтображатьНезначащиеНули, 
                  Category = Prisarix.Kit.Localization.KitLocalizationDictionary.Форматирование)]
        [ItemPropertySerializable]
		public bool ShowTrailingZeros { get; set; }

		[PropertyOrder(8)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(Prisarix.Kit.Doc_Core.NoreCore.PropertyVisible.PropertyVisible.NoteStringItemIsDigit))]
        [Property(Text = Prisarix.Kit.Localization.KitLocalizationDictionary.ОкруглятьДоБольшегоЦелого, 
                  Category = Prisarix.Kit.Localization.KitLocalizationDictionary.Форматирование)]
        [ItemPropertySerializable]
		public bool CeilRound { get; set; }

		[Property(Text = "HasChildren", Visible = false)]
		public bool HasChildren
		{
			get { return Children.Count > 0; }
		}

		[Property(Text = "IsDigit", Visible = false)]
		public bool IsDigit
		{
			get
			{
				// Literals around the field, or more than one part, send the mask to ProcessMask
				// instead.
				if (MaskParts.Count != 1)
				{
					return false;
				}

				var tableField = MaskParts[0].Tag as DocSchemaTableField;
				if (tableField == null)
				{
					return false;
				}

				return IsDigitType(tableField.PropertyInfo.PropertyType);
			}
		}

		private static bool IsDigitType(Type type)
		{
			if (type == typeof(double))
			{
				return true;
			}

			return type == typeof(float);
		}

		private void SetIsPatternValid()
		{
			IsPatternValid = IsMaskValid;
		}

		public override void DoChecking()
		{
			ParseFieldMask();
		}

		public override List<string> Process(object obj)
		{
			string result = IsDigit ? PropcessDigit(obj) : ProcessMask(obj);

			// Example: own text "A", children yielding "B" and "C", and Splitter ", " give "A, B,
			// C". While the result is still empty no Splitter is added, so empty own text gives
			// "B, C".
			foreach (string item in base.Process(obj))
			{
				if (!string.IsNullOrEmpty(result))
				{
					result += Splitter;
				}

				result += item;
			}

			return new List<string>(new[] { result });
		}

		private string PropcessDigit(object obj)
		{
			var tableField = MaskParts[0].Tag as DocSchemaTableField;
			if (tableField == null)
			{
				return string.Empty;
			}

			var value = tableField.GetValue(obj);
			if (value == null)
			{
				value = string.Empty;
			}

			// A null field value becomes an empty string before parsing.
			var v = DoubleParser.Parse(value.ToString());

			// With CeilRound, 2.1 becomes 3. With Precision 2 and ShowTrailingZeros, the "N2"
			// format pads 3.5 to two decimals. Otherwise Math.Round leaves 3.5 as it is and turns
			// 3.456 into 3.46, rounding midpoints to even.
			if (CeilRound == false)
			{
				if (ShowTrailingZeros)
				{
					return DoubleParser.ToString(v, $"N{Precision}");
				}
				else
				{
					v = Math.Round(v, Precision);
					return DoubleParser.ToString(v, null);
				}
			}
			else
			{
				v = Math.Ceiling(v);
				return DoubleParser.ToString(v, null);
			}
		}

		private string ProcessMask(object obj)
		{
			string result = string.Empty;

			foreach (var part in MaskParts)
			{
				// Literal parts are copied unchanged. A value part whose field did not resolve
				// adds nothing, and a null value adds an empty string. Example: literal "L="
				// followed by a field holding 5 gives "L=5".
				if (!part.IsValue)
				{
					result += part.Part;
				}
				else
				{
					var tableField = part.Tag as DocSchemaTableField;
					if (tableField != null)
					{
						var value = tableField.GetValue(obj);
						if (value == null)
						{
							value = string.Empty;
						}

						result += value.ToString();
					}
				}
			}

			return result;
		}

		public override Studio.Tree.IItem Copy()
		{
			var temp = base.Copy() as NoteStringItem;
			temp.Splitter = Splitter;
			// Assigning through the Mask setter reparses the mask on the copy, resolving fields
			// against the copy's own parent chain.
			temp.Mask = Mask;
			temp.Precision = Precision;
			temp.ShowTrailingZeros = ShowTrailingZeros;
			temp.CeilRound = CeilRound;

			return temp;
		}
	}
}
