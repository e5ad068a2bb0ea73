using System;
using Prisarix.Data;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// Одно заполненное поле записи.
/// </summary>
internal readonly record struct FieldValue(RecordFields.Field Field, object Value)
{
    /// <summary>
    /// Значение текстом.
    /// </summary>
    public string Text => Field.Kind.Write(Value);

    /// <summary>
    /// Writing goes through the catalog field with the already-typed value; nothing is checked
    /// here.
    /// </summary>
    public void WriteTo(IDbObject record)
    {
        ArgumentNullException.ThrowIfNull(record);
        Field.Catalog.Write(record, Value);
    }

    /// <summary>
    /// Совпадает ли значение с тем, что уже стоит в записи.
    /// </summary>
    public bool IsIn(IDbObject record)
    {
        ArgumentNullException.ThrowIfNull(record);
        // Both sides pass through the kind's text form and folding, so 2 and 2.0, or "Да" and
        // "ДА", count as equal.
        return CatalogText.Fold(Field.Kind.Write(Field.Catalog.Read(record)).Trim()) == CatalogText.Fold(Text);
    }
}
