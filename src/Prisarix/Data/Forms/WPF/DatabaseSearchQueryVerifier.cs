using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Prisarix.Platform.SearchToolkit;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Data.Forms.WPF;

/// <summary>
/// Апплетовый проверщик объектов данных на соответствие условий поиска (<see cref="SearchQuery"/>)
/// </summary>
public sealed class DatabaseSearchQueryVerifier
{
    private readonly SearchQueryVerifier _verifier;

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="DatabaseSearchQueryVerifier"/>
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    public DatabaseSearchQueryVerifier(SearchQuery searchQuery)
    {
        Guard.ThrowIf.Argument.IsNull(searchQuery, nameof(searchQuery));

        _verifier = new SearchQueryVerifier(searchQuery);
    }

    /// <summary>
    /// Возвращает true в поисковой строке нет никаких данных и слов для поиска
    /// </summary>
    public bool IsEmptySearch()
    {
        return _verifier.IsEmptySearch();
    }

    /// <summary>
    /// Проверка объекта упомянутого в параметре на соответствие его свойств поисковой строке 
    /// </summary>
    /// <param name="dataObject">Проверяемый объект данных</param>
    /// <returns>
    /// Вернет истину, если объект соответствует всем критериям поиска
    /// </returns>
    public bool Verify(IDataObject dataObject)
    {
        return _verifier.Verify(GetFieldsToSearch(dataObject));
    }

    /// <summary>
    /// Collects the object's text, then the values of its searchable primitive fields. For example,
    /// an int field holding 5, a string field holding null and an enum field give: text, 5, enum
    /// name.
    /// </summary>
    private IReadOnlyList<object?> GetFieldsToSearch(IDataObject dataObject)
    {
        // The object must also implement IExportable, or the cast throws. A null data type or
        // field list throws as well.
        IItemCollection<IDataFieldPrimitive>? fieldsPrimitive = ((IExportable)dataObject).DataType?.DataFieldsPrimitive;
        Guard.ThrowIf.Variable.IsNull(fieldsPrimitive, nameof(fieldsPrimitive));

        // Capacity is the field count plus one, for the text that goes first.
        List<object?> fields = new(fieldsPrimitive.Count + 1) { dataObject.Text };

        foreach (IDataFieldPrimitive? field in fieldsPrimitive)
        {
            Type? fieldType = field?.GetPropertyType();
            if (fieldType == null || !IsSearchableType(fieldType))
            {
                continue;
            }

            object? fieldValue = field!.GetValue(dataObject);

            if (fieldValue is null)
            {
                continue;
            }

            // A string value is searched only when its converter is StringConverter or
            // DbCurrentFieldValueListConverter<string>.
            if (fieldValue is string stringFieldValue && !IsSupportedStringTypeConverter(field!.TypeConverter))
            {
                continue;
            }

            if (fieldType.IsEnum)
            {
                // Enums are matched by the name from EnumManager, not by their numeric value.
                string? valueName = EnumManager.GetStringValue(field!.GetPropertyType(), Enum.ToObject(fieldType, fieldValue));
                fields.Add(valueName);
                continue;
            }

            fields.Add(fieldValue);
        }

        return fields;
    }

    private bool IsSupportedStringTypeConverter(TypeConverter? fieldTypeConverter)
    {
        if (fieldTypeConverter is StringConverter)
        {
            return true;
        }

        if (fieldTypeConverter is DbCurrentFieldValueListConverter<string>)
        {
            return true;
        }

        return false;
    }

#nullable disable
    /// <summary>
    /// Only string, double, int and enum fields are searched. Every other type, including other
    /// numeric types, is skipped.
    /// </summary>
    private static bool IsSearchableType(Type fieldType) => fieldType == typeof(string) || fieldType == typeof(double) || fieldType == typeof(int) || fieldType.IsEnum;
#nullable enable
}
