using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.Core.ProjectModel.Marking
{
	/// <summary>
	/// Категория поля маркировки
	/// </summary>
	public abstract class MarkingCategory
	{
		// Поля //

		private readonly ImmutableArray<object> _defaultMask;

		// Свойства //

		/// <summary>
		/// Тип расширяемых полей
		/// </summary>
		public abstract Type FieldsType { get; }

		// Инициализация //

		/// <summary>
		/// Разбор маски категории, полученной через <paramref name="maskOf"/>
		/// </summary>
		/// <param name="maskOf">
		/// Получение маски категории
		/// </param>
		/// <returns>
		/// Разобранный результат
		/// </returns>
		internal abstract object ParsedBy(Func<MarkingCategory, string> maskOf);

		// Конструкторы //

		/// <summary>
		/// Инициализирует параметры
		/// </summary>
		/// <param name="variant">
		/// <inheritdoc cref="Variant" path="/summary"/>
		/// </param>
		/// <param name="title">
		/// <inheritdoc cref="Title" path="/summary"/>
		/// </param>
		/// <param name="isStored">
		/// <inheritdoc cref="IsStored" path="/summary"/>
		/// </param>
		/// <param name="defaultMask">
		/// Маска по умолчанию
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="variant"/> — <see langword="null"/>
		/// </exception>
		private protected MarkingCategory(string variant, AsuDbLocalizationDictionary title, bool isStored, ImmutableArray<object> defaultMask)
		{
			Guard.ThrowIf.Argument.IsNull(variant, nameof(variant));

			Variant = variant;
			Title = title;
			IsStored = isStored;
			// The parts are kept raw. Enum parts name fields and any other part is literal mask
			// text. DefaultMask rebuilds the string from them on every read: enum parts become
			// "<localized name>" placeholders and other parts are localized without brackets. For
			// example, {Code, "_", Number} becomes "<…>_<…>".
			_defaultMask = defaultMask;
		}

		// Свойства //

		/// <summary>
		/// Вариант поля маркировки
		/// </summary>
		public string Variant { get; }

		/// <summary>
		/// Локализованное описание категории поля маркировки
		/// </summary>
		public AsuDbLocalizationDictionary Title { get; }

		/// <summary>
		/// Хранит ли категория свою маску
		/// </summary>
		public bool IsStored { get; }

		/// <summary>
		/// Маска поля маркировки по умолчанию
		/// </summary>
		public string DefaultMask => string.Concat(_defaultMask
			.Select(part => part is not Enum value ? LocalizationManager.Localize(part)
			: $"<{LocalizationManager.Localize(value)}>"));
	}

	/// <summary>
	/// Категория поля маркировки
	/// </summary>
	/// <typeparam name="TFields">
	/// Тип расширяемых полей
	/// </typeparam>
	public sealed class MarkingCategory<TFields> : MarkingCategory
		where TFields : class
	{
		/// <summary>
		/// Инициализирует параметры
		/// </summary>
		/// <inheritdoc cref="MarkingCategory(string, AsuDbLocalizationDictionary, bool, ImmutableArray{object})" path="/param"/>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="variant"/> или <paramref name="defaultMask"/> — <see langword="null"/>
		/// </exception>
		internal MarkingCategory(string variant, AsuDbLocalizationDictionary title, bool isStored, params object[] defaultMask)
			: base(variant, title, isStored, defaultMask.ToImmutableArray())
		{
			Guard.ThrowIf.Argument.IsNull(variant, nameof(variant));
			Guard.ThrowIf.Argument.IsNull(defaultMask, nameof(defaultMask));
		}

		// Реализация MarkingCategory //

		/// <summary>
		/// Тип расширяемых полей
		/// </summary>
		public override Type FieldsType => typeof(TFields);

		// Методы //

		/// <summary>
		/// Разбор маски категории, полученной через <paramref name="maskOf"/>
		/// </summary>
		/// <param name="maskOf">
		/// Получение маски категории
		/// </param>
		/// <returns>
		/// Разобранный результат
		/// </returns>
		internal override object ParsedBy(Func<MarkingCategory, string> maskOf)
		{
			Guard.ThrowIf.Argument.IsNull(maskOf, nameof(maskOf));

			// maskOf is the only source of a project's own mask for this category. It is asked
			// once per parse.
			var mask = maskOf(this);

			// A null, empty or whitespace-only mask falls back to DefaultMask, so a category never
			// ends up with no mask. The parsed MarkingMask<TFields> is returned as object so the
			// non-generic base can pass it on.
			return MarkingMask<TFields>.Parse(string.IsNullOrWhiteSpace(mask) ? DefaultMask : mask);
		}
	}
}
