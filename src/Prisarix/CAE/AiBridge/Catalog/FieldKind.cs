using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Platform;
using Prisarix.Reflection;

namespace Prisarix.CAE.AiBridge.Catalog;

/// How a column of a catalog stores and shows what is in it: a piece of
/// text, a whole number, a fractional one, a logical value or a choice from a
/// fixed list. Everything a row is shown with is bare text, and a logical
/// value travels as "yes"/"no".
public abstract class FieldKind {
    /// <summary>
    /// Exact type lookup; any other type, a nullable int included, falls to the enumeration check.
    /// </summary>
    static readonly ConstantDictionary<Type, FieldKind> Simple = ConstantDictionary.Create<Type, FieldKind>(
        (typeof(string), new TextKind()),
        (typeof(int), new IntegerKind()),
        (typeof(double), new NumberKind()),
        (typeof(bool), new YesNoKind()));

    /// The kind of a column, or <c>null</c> when its type is not one this
    /// understands.
    public static FieldKind? For(Type type) {
        Guard.ThrowIf.Argument.IsNull(type, nameof(type));
        // A null result means the column cannot be shown or read by this bridge.
        return Simple.TryGetValue(type, out var kind) ? kind : OneOfKind.For(type);
    }

    /// The kind's name.
    public abstract string Name { get; }

    /// <summary>
    /// The value a text stands for, or nothing when the text does not read as one.
    /// </summary>
    public abstract object? Read(string text);

    /// <summary>
    /// The text a value is shown with.
    /// </summary>
    public abstract string Write(object? value);

    /// Every word a value of this kind can be given with: the logical pair for a
    /// logical column, the enumeration's own titles for an enumerated one, an
    /// empty list for the open kinds.
    public virtual ImmutableArray<string> Values => ImmutableArray<string>.Empty;

    /// Text is kept exactly as it was written; only the space around it goes.
    sealed class TextKind : FieldKind {
        public override string Name => "text";

        public override object? Read(string text) {
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));
            return text.Trim();
        }

        /// <summary>
        /// Null becomes an empty string, not the word "null".
        /// </summary>
        public override string Write(object? value) => Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
    }

    /// A whole number. An answer that is not one is not read at all.
    sealed class IntegerKind : FieldKind {
        public override string Name => "integer";

        public override object? Read(string text) {
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));
            return int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var number)
                ? number
                : null;
        }

        /// <summary>
        /// A missing value is written as "0", so a null and a zero print the same.
        /// </summary>
        public override string Write(object? value) => Convert.ToString(value ?? 0, CultureInfo.InvariantCulture) ?? string.Empty;
    }

    /// A fractional number, read with either a decimal comma or a decimal point.
    /// An empty, broken or infinite answer is read as nothing at all rather than
    /// as a zero; a missing value is written as a zero.
    sealed class NumberKind : FieldKind {
        public override string Name => "number";

        public override object? Read(string text) {
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));
            // Every comma becomes a point, so "1,5" reads as 1.5; a thousands separator such as
            // "1,000.5" then holds two points and is not read.
            var normalized = text.Trim().Replace(',', '.');
            // NaN and infinities parse but are turned away so a broken answer is never stored as a
            // number.
            return double.TryParse(normalized, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) && double.IsFinite(number)
                ? number
                : null;
        }

        public override string Write(object? value) {
            // A string or a non-convertible value is written as it is; only numbers are re-printed
            // through double, so an int 3 prints as "3" and 2.50 as "2.5".
            if((value ?? 0) is not IConvertible convertible || convertible is string)
                return Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
            return convertible.ToDouble(CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
    }

    /// True or false, given as yes/no, true/false or 1/0. Anything else is not
    /// read rather than being taken for false.
    sealed class YesNoKind : FieldKind {
        public override string Name => "yes/no";

        static readonly ImmutableArray<string> Yes = ImmutableArray.Create("yes", "true", "1");
        static readonly ImmutableArray<string> No = ImmutableArray.Create("no", "false", "0");

        /// <summary>
        /// Only the first word of each list is offered, though all three spellings are read.
        /// </summary>
        public override ImmutableArray<string> Values { get; } = ImmutableArray.Create(Yes[0], No[0]);

        public override object? Read(string text) {
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));
            var word = text.Trim();
            // Case is ignored, so "YES" and "True" are read too.
            if(Yes.Contains(word, StringComparer.OrdinalIgnoreCase)) return true;
            if(No.Contains(word, StringComparer.OrdinalIgnoreCase)) return false;
            return null;
        }

        /// <summary>
        /// Anything that is not boolean true, null included, is written as "no".
        /// </summary>
        public override string Write(object? value) => value is true ? Yes[0] : No[0];
    }

    /// A fixed list of words: the constants of an enumeration, shown by the
    /// titles <see cref="EnumManager"/> gives them. A word outside the list is
    /// no value at all, not the closest one.
    sealed class OneOfKind : FieldKind {
        readonly Type _type;
        readonly ImmutableArray<EnumManager.EnumItem> _items;

        OneOfKind(Type type, ImmutableArray<EnumManager.EnumItem> items) {
            _type = type;
            _items = items;
        }

        public static OneOfKind? For(Type type) {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            var items = EnumManager.GetEnumManager(type).Values.ToImmutableArray();
            // A type the manager gives no values for is treated as not understood.
            return items.IsEmpty ? null : new OneOfKind(type, items);
        }

        public override string Name => "one of";

        public override ImmutableArray<string> Values => _items.Select(static item => item.Title).ToImmutableArray();

        public override object? Read(string text) {
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));
            var word = text.Trim();
            var folded = CatalogText.Fold(word);
            // The answer may be a constant's title or the constant's own name.
            // Titles are matched folded, so that look-alike letters count as
            // the same spelling.
            var item = _items.FirstOrDefault(item => CatalogText.Fold(item.Title) == folded);
            if(item is not null) return item.Value;

            var name = Enum.GetNames(_type).FirstOrDefault(candidate => string.Equals(candidate, word, StringComparison.OrdinalIgnoreCase));
            return name is null ? null : Enum.Parse(_type, name);
        }

        public override string Write(object? value) {
            // A missing value is written as the constant with value zero; if no item carries that
            // value, its own name or number is printed.
            var word = value ?? Enum.ToObject(_type, 0);
            return _items.FirstOrDefault(item => item.Value.Equals(word))?.Title ?? word.ToString() ?? string.Empty;
        }
    }
}
