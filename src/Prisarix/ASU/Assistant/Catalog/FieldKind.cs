/*
 * Converts field values between user text and typed objects, and writes them back as text for
 * display. Plain types map to one shared instance each in Simple, while OneOfKind is built per
 * enum type from the members EnumManager reports. Every Read trims its input and returns null when
 * the text does not fit, so callers can turn a null into an error message listing Values. Write
 * accepts null and writes the kind's default instead.
 */
using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Reflection;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// Вид поля проекта: как читают его значение и как показывают.
/// </summary>
public abstract partial class FieldKind
{
    /// <summary>
    /// Имя вида, его показывают вместе с полем.
    /// </summary>
    public abstract string Name { get; }

    /// <summary>
    /// Читает значение из текста, или <c>null</c>, если текст не подходит.
    /// </summary>
    public abstract object? Read(string text);

    /// <summary>
    /// Значение текстом.
    /// </summary>
    public abstract string Write(object? value);

    /// <summary>
    /// Допустимые значения, если их можно перечислить.
    /// </summary>
    public virtual ImmutableArray<string> Values => ImmutableArray<string>.Empty;

    /// <summary>
    /// Keys are exact types, so only string, int, double and bool get a kind here; a long or float
    /// field finds no entry.
    /// </summary>
    private static readonly ConstantDictionary<Type, FieldKind> Simple =
        ConstantDictionary.Create<Type, FieldKind>(
            (typeof(string), new TextKind()),
            (typeof(int), new IntegerKind()),
            (typeof(double), new NumberKind()),
            (typeof(bool), new YesNoKind()));

    private sealed class TextKind : FieldKind
    {
        public override string Name => "text";

        public override object Read(string text)
        {
            ArgumentNullException.ThrowIfNull(text);
            // Any text is accepted, including an empty one, so this Read never returns null.
            return text.Trim();
        }

        public override string Write(object? value) =>
            Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
    }

    private sealed class IntegerKind : FieldKind
    {
        public override string Name => "integer";

        public override object? Read(string text)
        {
            ArgumentNullException.ThrowIfNull(text);
            // Allows a sign and surrounding spaces: " -12 " reads as -12, while "1.5" or a number
            // beyond int range gives null.
            return int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var parsed)
                ? parsed
                : null;
        }

        /// <summary>
        /// A null value is written as "0", the same as the integer zero.
        /// </summary>
        public override string Write(object? value) =>
            Convert.ToString(value ?? 0, CultureInfo.InvariantCulture) ?? string.Empty;
    }

    private sealed class NumberKind : FieldKind
    {
        public override string Name => "number";

        public override object? Read(string text)
        {
            ArgumentNullException.ThrowIfNull(text);
            // A comma becomes a dot, so "2,5" reads as 2.5 as well as "2.5".
            return double.TryParse(text.Trim().Replace(',', '.'), NumberStyles.Float,
                       CultureInfo.InvariantCulture, out var parsed)
                ? parsed
                : null;
        }

        public override string Write(object? value) =>
            (value ?? 0) is IConvertible convertible and not string
                ? convertible.ToDouble(CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)
                : Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
    }

    private sealed class YesNoKind : FieldKind
    {
        private static readonly ImmutableArray<string> Yes = ImmutableArray.Create(
            "yes", "true", "1");

        private static readonly ImmutableArray<string> No = ImmutableArray.Create(
            "no", "false", "0");

        public override string Name => "yes/no";

        /// <summary>
        /// Слова, которыми записывают «да» и «нет».
        /// </summary>
        public override ImmutableArray<string> Values { get; } = ImmutableArray.Create(Yes[0], No[0]);

        public override object? Read(string text)
        {
            ArgumentNullException.ThrowIfNull(text);
            var word = text.Trim();
            // Matching ignores case, so "YES" and "True" give true, while a word in neither list,
            // such as "2", gives null.
            if (Yes.Contains(word, StringComparer.OrdinalIgnoreCase))
            {
                return true;
            }

            return No.Contains(word, StringComparer.OrdinalIgnoreCase) ? false : null;
        }

        /// <summary>
        /// Anything but boolean true, null included, is written as "no".
        /// </summary>
        public override string Write(object? value) =>
            value is true ? Yes[0] : No[0];
    }

    /// <summary>
    /// Вид поля-перечисления: значение называют описанием члена или его именем.
    /// </summary>
    private sealed class OneOfKind : FieldKind
    {
        private readonly Type _type;
        private readonly ImmutableArray<EnumManager.EnumItem> _items;

        private OneOfKind(Type type, ImmutableArray<EnumManager.EnumItem> items)
        {
            _type = type;
            _items = items;
        }

        /// <summary>
        /// When EnumManager reports no members, this returns null and the type gets no one-of kind.
        /// </summary>
        public static OneOfKind? For(Type type)
        {
            ArgumentNullException.ThrowIfNull(type);

            var items = EnumManager.GetEnumManager(type).Values.ToImmutableArray();
            return items.IsEmpty ? null : new OneOfKind(type, items);
        }

        public override string Name => "one of";

        public override ImmutableArray<string> Values => _items
            .Select(item => item.Title)
            .ToImmutableArray();

        public override object? Read(string text)
        {
            ArgumentNullException.ThrowIfNull(text);
            var word = text.Trim();
            var folded = CatalogText.Fold(word);

            // Titles are compared after Fold, so case and look-alike Cyrillic and Latin letters do
            // not matter; a title match wins over a member name.
            if (_items.FirstOrDefault(item => CatalogText.Fold(item.Title) == folded) is { } byHeader)
            {
                return byHeader.Value;
            }

            // Falls back to the member name, ignoring case, and parses the exact name that was
            // found.
            var byName = Enum.GetNames(_type).FirstOrDefault(candidate =>
                string.Equals(candidate, word, StringComparison.OrdinalIgnoreCase));

            return byName is null ? null : Enum.Parse(_type, byName);
        }

        public override string Write(object? value)
        {
            // A null is written as the enum's zero value; if no item holds that value, the enum's
            // own ToString text is used.
            var written = value ?? Enum.ToObject(_type, 0);
            return _items.FirstOrDefault(item => item.Value.Equals(written))?.Title
                   ?? written.ToString()
                   ?? string.Empty;
        }
    }
}
