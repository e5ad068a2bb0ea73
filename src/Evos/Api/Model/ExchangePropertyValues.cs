/*
 * Holds the property values of one exchange object in a dictionary keyed by property description,
 * together with a set of family names whose properties are refused. SetValue stores a value or
 * overwrites an existing one, unless the property's family has been excluded; in that case the
 * call is silently ignored. ExcludeFamilyDescription records the family name and also drops any
 * values already stored for that family. Exclusion therefore holds whether it happens before or
 * after the values were set. GetValue casts the stored object back to the description's type and
 * throws when nothing was set.
 */
using System;
using System.Collections.Generic;

namespace Evos.Api.Model;

/// <summary>
/// The property values of one exchange object, in the order they were first set.
/// </summary>
internal sealed class ExchangePropertyValues : IExchangePropertyValues
{
    /// <summary>
    /// Keyed by description object, so setting the same description twice keeps one entry holding
    /// the newest value.
    /// </summary>
    private readonly Dictionary<IExchangePropertyDescription, IExchangePropertyValue> _values = new();
    /// <summary>
    /// Families are matched by name with ordinal comparison, so names that differ only in letter
    /// case count as different families.
    /// </summary>
    private readonly HashSet<string> _excludedFamilies = new(StringComparer.Ordinal);

    /// <inheritdoc/>
    public IReadOnlyDictionary<IExchangePropertyDescription, IExchangePropertyValue> Values => _values;

    /// <inheritdoc/>
    public bool HasValue(IExchangePropertyDescription description)
    {
        if (description == null) throw new ArgumentNullException(nameof(description));
        return _values.ContainsKey(description);
    }

    /// <inheritdoc/>
    public T GetValue<T>(IExchangePropertyDescription<T> description)
    {
        if (description == null) throw new ArgumentNullException(nameof(description));
        if (!_values.TryGetValue(description, out IExchangePropertyValue? value))
        {
            throw new KeyNotFoundException($"The property '{description.Name}' of '{description.FamilyDescription.Name}' has no value.");
        }
        return (T)value.Value!;
    }

    /// <inheritdoc/>
    public bool IsEmpty() => _values.Count == 0;

    /// <inheritdoc/>
    public void SetValue<T>(IExchangePropertyDescription<T> description, T value)
    {
        if (description == null) throw new ArgumentNullException(nameof(description));
        if (_excludedFamilies.Contains(description.FamilyDescription.Name))
        {
            return;
        }
        _values[description] = new PropertyValue(value);
    }

    /// <inheritdoc/>
    public void ExcludeFamilyDescription(IExchangeFamilyDescription familyDescription)
    {
        if (familyDescription == null) throw new ArgumentNullException(nameof(familyDescription));
        _excludedFamilies.Add(familyDescription.Name);
        // The keys are copied into a list first, because removing entries from the dictionary
        // while enumerating its own key collection would throw.
        foreach (IExchangePropertyDescription description in new List<IExchangePropertyDescription>(_values.Keys))
        {
            // Matching is by family name rather than by family object, the same as the exclusion
            // check in SetValue.
            if (description.FamilyDescription.Name == familyDescription.Name)
            {
                _values.Remove(description);
            }
        }
    }

    /// <inheritdoc/>
    public override string ToString() => string.Join("; ", FormatValues());

    private IEnumerable<string> FormatValues()
    {
        foreach (KeyValuePair<IExchangePropertyDescription, IExchangePropertyValue> pair in _values)
        {
            yield return $"{pair.Key.FamilyDescription.Name}.{pair.Key.Name} = {pair.Value.Value}";
        }
    }

    private sealed class PropertyValue : IExchangePropertyValue
    {
        public PropertyValue(object? value) => Value = value!;

        public object Value { get; }

        public override string ToString() => Value?.ToString() ?? string.Empty;
    }
}
