using System;
using System.Collections.Immutable;
using System.Reflection;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Prisarix.ASU.Core.ProjectModel.Undo;

/// <summary>
/// A property of a project row, kept up with its value
/// </summary>
/// <remarks>
/// The table of a primitive value is kept with it: a primitive value
/// may stand for a reference to a row of a project table that uses the
/// data-set link id scheme, and is to read - and to be written - as the id
/// of that row, not as the row itself
/// </remarks>
internal sealed class RowField
{
    private readonly Func<object, object?> _get;

    private readonly Action<object, object?> _set;

    public RowField(Func<object, object?> get, Action<object, object?> set, Type? parentTable)
    {
        Guard.ThrowIf.Argument.IsNull(get, nameof(get));
        Guard.ThrowIf.Argument.IsNull(set, nameof(set));

        _get = get;
        _set = set;

        ParentTable = parentTable;
    }

    /// <summary>
    /// A project table the value is a reference to, - <c>null</c> if it is not
    /// a reference to a project row
    /// </summary>
    public Type? ParentTable
    {
        get;
    }

    /// <summary>
    /// Reads the value of the field of the row
    /// </summary>
    /// <remarks>
    /// A reference is read as the id of its target row: the row object may be
    /// followed by another one later, while its id is a fixed number
    /// </remarks>
    public object? Read(object row)
    {
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));

        object? value = _get(row);

        // Only a field that names a parent table is turned into an id; any other value, including
        // a null reference, is returned as it stands.
        if (ParentTable != null && value is Prisarix.Data.IDbIdProvider target)
        {
            return target.DbId;
        }

        return value;
    }

    /// <summary>
    /// Writes the value of the field to the row
    /// </summary>
    public void Write(object row, object? value)
    {
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));

        _set(row, value);
    }
}

/// <summary>
/// Collects the properties of a project row that belong to its own data
/// </summary>
internal static class RowFieldsCollector
{
    /// <summary>
    /// Looked up once: each field is built through the generic helper so that its getter and setter
    /// become typed delegates rather than slow reflection calls.
    /// </summary>
    private static readonly MethodInfo TypedFieldOfMethod =
        typeof(RowFieldsCollector).GetMethod(nameof(TypedFieldOf), BindingFlags.Static | BindingFlags.NonPublic)
            ?? throw new InvalidOperationException("TypedFieldOf is not found");

    /// <summary>
    /// Collects the properties of the row that belong to its own data
    /// </summary>
    /// <remarks>
    /// A field is one writable property marked with an attribute of the
    /// database; a property without such attribute is left out
    /// </remarks>
    public static ImmutableArray<RowField> Collect(Type table, ConstantSet<Type> projectTables)
    {
        Guard.ThrowIf.Argument.IsNull(table, nameof(table));
        Guard.ThrowIf.Argument.IsStructNotInitialized(projectTables.IsValid, nameof(projectTables));

        ImmutableArray<RowField>.Builder fields = ImmutableArray.CreateBuilder<RowField>();

        foreach (PropertyInfo property in table.GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            // Child and list rows are whole rows of other tables, so a row holding them cannot be
            // kept as a flat picture; the collector refuses the table rather than drop them
            // silently.
            if (property.IsDefined(typeof(Prisarix.Data.DataFieldChildAttribute))
                    || property.IsDefined(typeof(Prisarix.Data.DataFieldListAttribute)))
            {
                throw new NotSupportedException(
                    table.Name + "." + property.Name
                        + ": the history keeps no rows of other tables in a row");
            }

            // A read-only property could never be restored, so it is left out of the picture.
            if (!property.CanWrite)
            {
                continue;
            }

            Prisarix.Data.DataFieldPrimitiveAttribute? primitive = property.GetCustomAttribute<Prisarix.Data.DataFieldPrimitiveAttribute>();

            if (primitive != null)
            {
                // A lazy field is saved apart from its row, so a picture of the row alone would
                // not hold it.
                if (primitive.LazyLoad)
                {
                    throw new NotSupportedException(
                        table.Name + "." + property.Name
                            + ": the database saves a lazy field apart from its row");
                }

                // A dependent primitive is left out, and the primitive case ends here either way,
                // so such a property is never taken as a parent too.
                if (!primitive.Dependent)
                {
                    fields.Add(FieldOf(table, property, null));
                }

                continue;
            }

            // A parent reference is kept as a field, whether or not its table is a project table.
            if (property.IsDefined(typeof(Prisarix.Data.DataFieldParentAttribute)))
            {
                // The property type must itself be one of the project tables to be read as an id;
                // any other parent is kept as the object itself.
                fields.Add(FieldOf(table, property, projectTables.Contains(property.PropertyType) ? property.PropertyType : null));

                continue;
            }

            // This one property is matched by name, and only on tables that are catalog
            // references; it is kept as a plain value.
            if (property.Name == "CatalogObject"
                    && typeof(Prisarix.ObjectLib.ASU.Db.Project.ICatalogReference).IsAssignableFrom(table))
            {
                fields.Add(FieldOf(table, property, null));
            }
        }

        return fields.ToImmutable();
    }

    private static RowField FieldOf(Type table, PropertyInfo property, Type? parentTable)
    {
        // The generic arguments are the row type and the property type, so each closed method
        // builds delegates that fit that property exactly.
        return TypedFieldOfMethod.MakeGenericMethod(table, property.PropertyType).Invoke(null, new object?[] { property, parentTable }) as RowField
            ?? throw new InvalidOperationException("No field is made of " + table.Name + "." + property.Name);
    }

    private static RowField TypedFieldOf<TRow, TValue>(PropertyInfo property, Type? parentTable) where TRow : class
    {
        // CreateDelegate binds the open instance getter, so the row is passed as the first
        // argument of the delegate.
        Func<TRow, TValue> get = (Func<TRow, TValue>)Delegate.CreateDelegate(
                typeof(Func<TRow, TValue>),
                property.GetMethod ?? throw new NotSupportedException(typeof(TRow).Name + "." + property.Name + " cannot be read"));

        Action<TRow, TValue> set = (Action<TRow, TValue>)Delegate.CreateDelegate(
                typeof(Action<TRow, TValue>),
                property.SetMethod ?? throw new NotSupportedException(typeof(TRow).Name + "." + property.Name + " cannot be written"));

        // The casts throw when the row is of another type, or when a null is written to a
        // value-type property.
        return new RowField(row => get((TRow)row), (row, value) => set((TRow)row, (TValue)value!), parentTable);
    }
}
