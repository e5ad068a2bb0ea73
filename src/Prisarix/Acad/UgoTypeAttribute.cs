using System;
using System.Reflection;
using Prisarix.Platform.Localization;

namespace Prisarix.Acad;

/// <summary>
/// Marks a class whose objects are stored in the drawing as a UGO type. The installer registers
/// the type under <see cref="Name"/> (the class name when not set) with its data
/// <see cref="Version"/>, and under <see cref="Id"/> when it is positive.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class UgoTypeAttribute : Attribute
{
    public UgoTypeAttribute()
    {
    }

    /// <param name="id">Numeric id of the type.</param>
    public UgoTypeAttribute(int id)
    {
        Id = id;
    }

    /// <summary>
    /// Numeric id of the type; zero or less when the type is found by name only.
    /// </summary>
    public int Id { get; private set; }

    /// <summary>
    /// The id under the name some callers set it by: <c>[UgoType(Code = 6510)]</c> is <c>[UgoType(6510)]</c>.
    /// </summary>
    public int Code
    {
        get => Id;
        set => Id = value;
    }

    /// <summary>
    /// Name under which the type is registered; the installer sets the class name when empty.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Version of the stored data; it must equal the class's Version constant.
    /// </summary>
    public int Version { get; set; }

    /// <summary>
    /// Text shown to users: a string or a member of a localization dictionary.
    /// </summary>
    public object Text { get; set; }

    /// <summary>
    /// Whether the type is offered in the UGO editor.
    /// </summary>
    public bool IsVisibleInUgoEditor { get; set; } = true;

    /// <summary>
    /// Whether objects of the type are shown on the property page.
    /// </summary>
    public bool IsShowInPropPage { get; set; } = true;

    /// <summary>
    /// Localized text of the UGO type of <paramref name="obj"/>; the type name when the type has
    /// no attribute or no text, and an empty string for null.
    /// </summary>
    public static string GetText(object obj)
    {
        if (obj == null)
        {
            return string.Empty;
        }

        Type type = obj.GetType();
        UgoTypeAttribute attribute = type.GetCustomAttribute<UgoTypeAttribute>();
        if (attribute?.Text != null)
        {
            string text = LocalizationManager.Localize(attribute.Text);
            if (!string.IsNullOrEmpty(text))
            {
                return text;
            }
        }

        return type.Name;
    }
}
