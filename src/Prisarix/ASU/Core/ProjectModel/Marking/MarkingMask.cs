using System;
using System.Collections.Immutable;
using System.Reflection;
using System.Text;
using Prisarix.CAE.Model.Markable;

namespace Prisarix.ASU.Core.ProjectModel.Marking
{
	/// <summary>
	/// Маска маркировки
	/// </summary>
	/// <typeparam name="TFields">
	/// Тип полей маркировки
	/// </typeparam>
	public sealed class MarkingMask<TFields>
		where TFields : class
	{
		#region Класс Part

		/// <summary>
		/// Фрагмент маски
		/// </summary>
		private readonly record struct Part(string Text, bool IsSeparator, Func<TFields, string>? Value);

		#endregion

		// Поля //

		private readonly ImmutableArray<Part> _parts;

		// Конструкторы //

		/// <summary>
		/// Инициализирует параметры
		/// </summary>
		/// <param name="parts">
		/// Состав фрагментов
		/// </param>
		private MarkingMask(ImmutableArray<Part> parts)
			=> _parts = parts;

		// Методы - статические //

		/// <summary>
		/// Разбор маски
		/// </summary>
		/// <param name="mask">
		/// <inheritdoc cref="Prisarix.CAE.Model.Markable.MarkableInfo.Mask" path="/summary"/>
		/// </param>
		/// <returns>
		/// Разобранный результат
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="mask"/> — <see langword="null"/>
		/// </exception>
		public static MarkingMask<TFields> Parse(string mask)
		{
			Guard.ThrowIf.Argument.IsNull(mask, nameof(mask));

			var info = new MarkableInfo() { MarkType = typeof(TFields), Mask = mask };

			// LoadFields fills Parts and IsValue, which are read by the same index: IsValue[i]
			// tells whether Parts[i] names a field.
			info.LoadFields();

			var first = info.IsValue.IndexOf(true);

			// Only text strictly between the first and the last field becomes a separator. Text
			// before the first field or after the last one is always printed.
			var last = info.IsValue.LastIndexOf(true);

			var parts = ImmutableArray.CreateBuilder<Part>(info.Parts.Count);

			for (var index = 0; index < info.Parts.Count; index++)
			{
				var text = info.Parts[index];

				parts.Add(info.IsValue[index] ? FieldOf(info, text)
					: new(text, index > first && index < last, null));
			}

			// MoveToImmutable needs Count to equal the capacity. This holds because exactly one
			// part is added per index.
			return new(parts.MoveToImmutable());
		}

		// Методы //

		/// <summary>
		/// Формирует маркировку в соответствии с маской
		/// </summary>
		/// <param name="fields">
		/// Поля маркировки
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="fields"/> — <see langword="null"/>
		/// </exception>
		public string Format(TFields fields)
		{
			Guard.ThrowIf.Argument.IsNull(fields, nameof(fields));

			var text = new StringBuilder();

			// pending collects separator text since the last field. It is written only before a
			// non-empty field that follows an earlier non-empty one, and it is cleared after every
			// field. Under "<A>.<B>.<C>", the values 1, empty, 3 give "1.3", not "1..3".
			var pending = string.Empty;

			var hasValue = false;

			foreach (var (value, isSeparator, field) in _parts)
			{
				if (field == null)
				{
					if (isSeparator)
					{
						pending += value;

						continue;
					}

					text.Append(value);
				}
				else
				{
					// Values are trimmed, so a value of only spaces counts as empty and drops its
					// separator.
					var filed = field.Invoke(fields).Trim();

					if (filed.Length > 0)
					{
						text.Append(hasValue ? pending : string.Empty).Append(filed);

						hasValue = true;
					}

					pending = string.Empty;
				}
			}

			// This removes whitespace that comes from leading or trailing literal text.
			return text.ToString().Trim();
		}

		/// <summary>
		/// Фрагмент маски, соответствующий полю <paramref name="name"/> маркировки
		/// </summary>
		private static Part FieldOf(MarkableInfo info, string name)
		{
			// A name that resolves to no readable property stays in the output as fixed text.
			// CreateDelegate throws if the getter does not fit Func<TFields, string>, for example
			// a non-string property.
			var method = info.GetProperty(name)?.MarkPropertyInfo.GetMethod;

			return method == null
			? new(name, false, _ => name)
			: new(name, false, method.CreateDelegate<Func<TFields, string>>());
		}
	}
}
