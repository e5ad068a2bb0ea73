using Prisarix.Data;
using Prisarix.Platform;

namespace Prisarix.CAE.AiBridge.Catalog;

/// One column of a catalog with the value to carry on it.
internal readonly record struct FieldValue(RecordFields.Field Field, object? Value) {
    /// What the column is spelled as everywhere a row is printed.
    public string Text => Field.Kind.Write(Value);

    /// Puts the value on a record.
    public void WriteTo(IDbObject record) {
        Guard.ThrowIf.Argument.IsNull(record, nameof(record));
        Field.Catalog.Write(record, Value);
    }

    /// Whether the record already says this value.
    public bool IsIn(IDbObject record) {
        Guard.ThrowIf.Argument.IsNull(record, nameof(record));
        // Both sides are written through the column's kind and folded before comparing, so 2 and
        // 2.0, or a title spelled in Cyrillic look-alikes, count as the same value.
        return CatalogText.Fold(Field.Kind.Write(Field.Catalog.Read(record)).Trim()) == CatalogText.Fold(Text);
    }
}
