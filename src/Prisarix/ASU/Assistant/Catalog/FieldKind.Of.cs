using System;

namespace Prisarix.ASU.Assistant.Catalog;

public abstract partial class FieldKind
{
    /// <summary>
    /// Вид поля значений типа <paramref name="type"/>: текст, целое, число, да/нет или одно из
    /// перечисления; <c>null</c>, если такие значения читать не умеют.
    /// </summary>
    public static FieldKind? Of(Type type)
    {
        ArgumentNullException.ThrowIfNull(type);

        // A nullable field reads and shows as its underlying type.
        var plain = Nullable.GetUnderlyingType(type) ?? type;
        if (Simple.TryGetValue(plain, out var simple))
        {
            return simple;
        }

        return plain.IsEnum ? OneOfKind.For(plain) : null;
    }
}
