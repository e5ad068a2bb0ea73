using System;
using System.Collections.Generic;

namespace Eldeza.Api.Model.Cds;

/// <summary>
/// The description of a property of a CDS family whose values are of type <typeparamref name="T"/>.
/// </summary>
public interface ICdsPropertyDescription<T> : ICdsPropertyDescription
{
}

/// <summary>
/// A property description of a CDS family defined in code.
/// </summary>
public sealed class CdsPropertyDescription<T> : ICdsPropertyDescription<T>
{
    public CdsPropertyDescription(CdsFamilyId familyId, string id, string name, string? categoryName = null,
        string? clarification = null, params string[] rangeValidValues)
    {
        if (string.IsNullOrEmpty(id))
        {
            throw new ArgumentException("The property must have an id.", nameof(id));
        }

        FamilyId = familyId;
        Id = id;
        Name = name ?? id;
        CategoryName = categoryName;
        Clarification = clarification;
        RangeValidValues = rangeValidValues ?? Array.Empty<string>();
    }

    public string Id { get; }

    public CdsFamilyId FamilyId { get; }

    public string Name { get; }

    public Type PropertyType => typeof(T);

    public string? Clarification { get; }

    public string? CategoryName { get; }

    public IReadOnlyList<string> RangeValidValues { get; }

    public override string ToString() => Name;
}

/// <summary>
/// Reads the values of a CDS object by their property descriptions.
/// </summary>
public static class CdsPropertyValuesExtensions
{
    /// <summary> True when the property of <paramref name="description"/> has a value. </summary>
    public static bool HasValue(this ICdsPropertyValues values, ICdsPropertyDescription description)
    {
        return values.Values.TryGetValue(description.Id, out ICdsPropertyValue? value)
               && value != null && value.Value != null;
    }

    /// <summary> The value of the property of <paramref name="description"/>. </summary>
    /// <exception cref="KeyNotFoundException">The property has no value.</exception>
    public static T GetValue<T>(this ICdsPropertyValues values, ICdsPropertyDescription<T> description)
    {
        if (!values.Values.TryGetValue(description.Id, out ICdsPropertyValue? value) || value == null)
        {
            throw new KeyNotFoundException($"The property '{description.Name}' has no value.");
        }

        return value is ICdsPropertyValue<T> typed ? typed.Value : (T)value.Value;
    }
}
