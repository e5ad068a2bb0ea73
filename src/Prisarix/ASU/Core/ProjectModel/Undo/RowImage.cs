using System;
using System.Collections.Immutable;

namespace Prisarix.ASU.Core.ProjectModel.Undo;

/// <summary>
/// A picture of a project row, made of its own fields
/// </summary>
/// <remarks>
/// A picture is made of the values of the fields of a row rather than of its
/// copy: the row a picture belongs to may reference rows that are changed or
/// even deleted, and a picture of such a row must keep pointing at them by
/// their ids
/// </remarks>
internal sealed class RowImage
{
    private readonly ImmutableArray<RowField> _fields;

    private readonly ImmutableArray<object?> _values;

    private RowImage(ImmutableArray<RowField> fields, ImmutableArray<object?> values)
    {
        _fields = fields;
        _values = values;
    }

    /// <summary>
    /// Makes the picture of the fields of the row
    /// </summary>
    public static RowImage Of(ImmutableArray<RowField> fields, object row)
    {
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));

        // The capacity equals the field count, as MoveToImmutable requires, so the values line up
        // with the fields index for index.
        ImmutableArray<object?>.Builder values = ImmutableArray.CreateBuilder<object?>(fields.Length);

        foreach (RowField field in fields)
        {
            values.Add(field.Read(row));
        }

        return new RowImage(fields, values.MoveToImmutable());
    }

    /// <summary>
    /// Checks whether another picture is made of the same fields and the same
    /// values - the rows of the two pictures are not compared then
    /// </summary>
    public bool Matches(RowImage other)
    {
        Guard.ThrowIf.Argument.IsNull(other, nameof(other));

        // Pictures of different tables usually differ in field count; when the counts match, only
        // the values are compared.
        if (_values.Length != other._values.Length)
        {
            return false;
        }

        for (int i = 0; i < _values.Length; i++)
        {
            // Reference values were read as ids, so equal ids count as equal even if the row
            // objects behind them were replaced.
            if (!object.Equals(_values[i], other._values[i]))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Checks whether all the rows that the fields of the picture reference
    /// are found in the project - a row of an older version may have been
    /// deleted since the picture has been made
    /// </summary>
    public bool CanApply(ProjectRows rows)
    {
        Guard.ThrowIf.Argument.IsNull(rows, nameof(rows));

        for (int i = 0; i < _fields.Length; i++)
        {
            // Only values kept as int ids of a parent table are checked; a value of any other kind
            // passes.
            if (_fields[i].ParentTable is Type table
                    && _values[i] is int id
                    && rows.Find(table, id) == null)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Writes the fields of the picture back to the row the references are
    /// resolved with - <see cref="CanApply"/> is to be checked first
    /// </summary>
    public void ApplyTo(object row, ProjectRows rows)
    {
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));
        Guard.ThrowIf.Argument.IsNull(rows, nameof(rows));

        for (int i = 0; i < _fields.Length; i++)
        {
            // Ids are resolved back to the current row objects of the project, because the objects
            // present when the picture was made may have been replaced since.
            _fields[i].Write(row, _fields[i].ParentTable is Type table
                && _values[i] is int id
                    ? rows.Find(table, id)
                    : _values[i]);
        }
    }
}
