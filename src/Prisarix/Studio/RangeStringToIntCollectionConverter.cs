/*
 * Converts between range text such as "1-3,5" and a list of integers. ConvertFrom removes all
 * whitespace, checks the whole string against the comma-separated number-or-range pattern, expands
 * each record, and removes duplicates. ConvertTo takes the boxed ints from a
 * CollectionTypeDescriptor's items, sorts them, and folds consecutive runs into ranges with the
 * Range helper.
 */
namespace Prisarix.Studio
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Globalization;
	using System.Linq;
	using System.Text;
	using System.Text.RegularExpressions;
	using Reflection;
	using global::Prisarix.Reflection;

	/// <summary>
	/// Преобразует строку в коллекцию целых.
	/// </summary>
	public sealed class RangeStringToIntCollectionConverter : TypeConverter
	{
		/// <summary>
		/// Содержит шаблон для обработки корректности символов.
		/// </summary>
		private const string ForbiddenPatterCoreRecord = @"([0-9]+)(-([0-9]+))?";
		
		/// <summary>
		/// Содержит шаблон для обработки корректности строки.
		/// </summary>
		private readonly string _forbiddenAddressesPattern = string.Format("^({0})(,{0})*$", ForbiddenPatterCoreRecord);
		
		/// <summary>
		/// Strings are accepted as a source, in addition to whatever the base converter allows.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}

			return base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}
		
		/// <summary>
		/// Конвертирует объект в преобразуемый тип.
		/// </summary>
		/// <param name="context">Контекст типа объекта.</param>
		/// <param name="culture">Информация о культуре.</param>
		/// <param name="value">Объект для конвертации.</param>
		/// <returns>Конвертированный объект.</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// A value that is not a string becomes null here, which produces an empty list.
			var inputString = value as string;
			return RangeStringToIntCollection(inputString);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			string strValue = string.Empty;
			// Any value that is not a CollectionTypeDescriptor with a collection gives an empty
			// string. Only items that are IItemObject wrapping a boxed int are counted.
			var collectionTypeDescriptor = value as CollectionTypeDescriptor;

			if (collectionTypeDescriptor?.Collection != null)
			{
				strValue = IntCollectionToRangeString(collectionTypeDescriptor.Collection.OfType<IItemObject>().Select(item => item.Object).OfType<int>());
			}

			return strValue;
		}

		/// <summary>
		/// Sorts the values and extends the current range while each value is exactly one more than
		/// its end. For example, {7,1,2,3,5} gives "1-3,5,7", and an empty or null collection gives
		/// "". intConverter, when given, formats each bound.
		/// </summary>
		public static string IntCollectionToRangeString(IEnumerable<int> collection, Func<int, string> intConverter = null)
		{
			StringBuilder sb = new();
			if (collection != null)
			{
				Range range = null;
				foreach (int value in collection.OrderBy(i => i))
				{
					if (range == null)
					{
						range = new Range(value, value, intConverter);
					}
					else
					{
						if (range.End == value - 1)
						{
							range.End = value;
						}
						else
						{
							sb.Append(range + ",");
							range = new Range(value, value, intConverter);
						}
					}
				}
				// Flushes the last open range. When the collection was empty the range is null, so
				// nothing is appended.
				sb.Append(range);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Конвертирует строку в коллекцию целых
		/// </summary>
		/// <param name="inputDirtyVal">Исходная строка</param>
		/// <returns>Коллекция целых, уже преобразованных</returns>
		private List<int> RangeStringToIntCollection(string inputDirtyVal)
		{
			var forbiddenAddressList = new List<int>();
			if (string.IsNullOrWhiteSpace(inputDirtyVal))
			{
				return forbiddenAddressList;
			}
			// Whitespace anywhere is removed, so "1 - 3, 5" becomes "1-3,5" before validation.
			string workString = Regex.Replace(inputDirtyVal, @"\s", string.Empty); // Удаляем любые пробельные символы
			var forbiddenAddressRegex = new Regex(this._forbiddenAddressesPattern);
			
			// The pattern is anchored, so the whole string must match. Inputs such as "1-", ",5"
			// or "a" throw ArgumentException.
			if (forbiddenAddressRegex.IsMatch(workString))
			{
				// Разбиваем все записи
				foreach (string record in workString.Split(',', '\\'))
				{
					ParseRangeRecord(record, forbiddenAddressList);
				}
				
				// Distinct keeps first-occurrence order, so "5,1-3,2" gives [5,1,2,3].
				return forbiddenAddressList.Distinct().ToList();
			}

			throw new ArgumentException();
		}

		/// <summary>
		/// Разбирает записи диапазонов.
		/// </summary>
		/// <param name="subRecord">Под запись.</param>
		/// <param name="newForbiddenAddressList">Список новых адресов запрещённого диапазона.</param>
		private static void ParseRangeRecord(string subRecord, List<int> newForbiddenAddressList)
		{
			Regex re = new(ForbiddenPatterCoreRecord);
			var m = re.Match(subRecord);
			// Group 1 is the start number; group 3 is the end number without the dash and is empty
			// for a single value.
			var firstStr = m.Groups[1].Value; // Парсим первый элемент всегда
			var secondStr = m.Groups[3].Value;
			if (string.IsNullOrWhiteSpace(secondStr))
			{
				// Если второго элемента нет, то это одна единственная запись
				var address = int.Parse(firstStr);
				newForbiddenAddressList.Add(address);
			}
			else
			{
				var firstAddress = int.Parse(firstStr);
				var secondAddress = int.Parse(secondStr);
				
				// Проверяем, что есть правая граница диапазона о корректность
				if (secondAddress < firstAddress)
				{
					throw new ArgumentOutOfRangeException();
				}
				
				// The count is end - start + 1, so "2-4" adds 2, 3 and 4.
				newForbiddenAddressList.AddRange(Enumerable.Range(firstAddress, secondAddress - firstAddress + 1));
			}
		}
		
		/// <summary>
		/// Holds one run of consecutive values; End is mutable so that the run can grow as the
		/// sorted values arrive.
		/// </summary>
		private sealed class Range
		{
			private readonly Func<int, string> _intConverter;

			public Range(int start, int end)
			{
				Start = start;
				End = end;
				_intConverter = null;
			}

			public Range(int start, int end, Func<int, string> intConverter)
			{
				Start = start;
				End = end;
				_intConverter = intConverter;
			}

			public int End { get; set; }

			public int Start { get; }

			public override string ToString()
			{
				// A converter that returns null prints as an empty bound. Equal bounds print once,
				// so (4,4) gives "4" and (1,3) gives "1-3".
				string startStr = _intConverter == null ? Start.ToString() : _intConverter(Start);
				startStr = startStr == null ? string.Empty : startStr;
				string endStr = _intConverter == null ? End.ToString() : _intConverter(End);
				endStr = endStr == null ? string.Empty : endStr;
				if (Start != End)
				{
					return startStr + "-" + endStr;
				}

				return startStr;
			}
		}
	}
}
