using System;
using System.Collections.Immutable;
using System.Reflection;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Data;
using static Guard.ThrowIf;

namespace Prisarix.ASU.Core.ProjectModel.Store;

/// <summary>
/// Соберает поля строки таблицы — то что, ядро сохраняет при правке и откатывает при отмене.
/// </summary>
/// <remarks>
/// Берется рефлексией самих классов таблицы, той же привязкой что БД использует для чтения и
/// сохранения: сторонних запросов нет, имя поля и отношение — это имена ее свойств.
/// </remarks>
internal static class RowFieldsCollector
{
    /// <summary>
    /// One cached open generic; FieldOf closes it per row and property type so the getter and
    /// setter become typed delegates instead of reflection calls on every read.
    /// </summary>
    private static readonly MethodInfo TypedFieldOfMethod = typeof(RowFieldsCollector)
        .GetMethod(nameof(TypedFieldOf), BindingFlags.Static | BindingFlags.NonPublic)
        ?? throw new InvalidOperationException($"{nameof(TypedFieldOf)} is not found");

    /// <summary>
    /// Строит поля строки таблицы.
    /// </summary>
    /// <param name="table">Класс строки таблицы.</param>
    /// <param name="projectTables">Таблицы, чьим строкам принадлежат ссылки.</param>
    /// <param name="keeps">Признает поле включенным помимо своих атрибутов сохранения.</param>
    /// <returns>Поля строки в порядке объявления свойств.</returns>
    public static ImmutableArray<RowField> Collect(Type table, ConstantSet<Type> projectTables, Func<PropertyInfo, bool> keeps)
    {
        Argument.IsNull(table);
        Argument.IsStructNotInitialized(projectTables.IsValid, nameof(projectTables));
        Argument.IsNull(keeps);

        var result = ImmutableArray.CreateBuilder<RowField>();
        foreach (var property in table.GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            // Child and list fields hold other rows, which a row snapshot cannot restore, so a
            // table with them fails loudly rather than losing that data on undo.
            if (property.IsDefined(typeof(DataFieldChildAttribute)) || property.IsDefined(typeof(DataFieldListAttribute)))
                throw new NotSupportedException($"{table.Name}.{property.Name}: the history keeps no rows of other tables in a row");
            // Read-only properties are skipped because a restored value could never be written
            // back.
            if(!property.CanWrite)
                continue;

            var primitive = property.GetCustomAttribute<DataFieldPrimitiveAttribute>();
            if (primitive is not null)
            {
                // A lazy field is saved apart from its row, so snapshotting it with the row would
                // not match what the database stores.
                if(primitive.LazyLoad)
                    throw new NotSupportedException($"{table.Name}.{property.Name}: the database saves a lazy field apart from its row");
                // Dependent fields are skipped; only the fields they follow are recorded.
                if(primitive.Dependent)
                    continue;
                result.Add(FieldOf(table, property, null));
                continue;
            }

            // A parent reference records its table only when that table is among the project
            // tables; other parents are kept as plain values and never checked or looked up on
            // restore.
            if (property.IsDefined(typeof(DataFieldParentAttribute)))
                result.Add(FieldOf(table, property, projectTables.Contains(property.PropertyType) ? property.PropertyType : null));
            else if (keeps(property))
                result.Add(FieldOf(table, property, null));
        }

        return result.ToImmutable();
    }

    private static RowField FieldOf(Type table, PropertyInfo property, Type? parentTable) =>
        TypedFieldOfMethod.MakeGenericMethod(table, property.PropertyType).Invoke(null, new object?[] { property, parentTable }) as RowField
        ?? throw new InvalidOperationException($"No field is made of {table.Name}.{property.Name}");

    private static RowField TypedFieldOf<TRow, TValue>(PropertyInfo property, Type? parentTable) where TRow : class
    {
        // Both accessors are bound here, so a property with no getter or setter fails when the
        // field list is built, not during undo.
        var get = (Func<TRow, TValue>)Delegate.CreateDelegate(typeof(Func<TRow, TValue>),
            property.GetMethod ?? throw new NotSupportedException($"{typeof(TRow).Name}.{property.Name} cannot be read"));
        var set = (Action<TRow, TValue>)Delegate.CreateDelegate(typeof(Action<TRow, TValue>),
            property.SetMethod ?? throw new NotSupportedException($"{typeof(TRow).Name}.{property.Name} cannot be written"));
        // The row and value are cast back on each call, so writing a value of the wrong type
        // throws InvalidCastException.
        return new RowField(row => get((TRow)row), (row, value) => set((TRow)row, (TValue)value), parentTable);
    }
}
