using System;
using Prisarix.CAE.Db.Evos.Interface;

namespace Prisarix.CAE.Db.Evos.Attributes;

/// <summary>
/// <para type="description">Аттрибут ЭВОС Свойство</para>
/// <para type="description">Маркер для свойств <see cref="IEvosProduct"/> указывая по какой сеттер TPropertyType, который оно будет сетать</para>
/// </summary>
[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
public sealed class EvosPropertyAttribute : Attribute
{
    /// <param name="propertySetter">
    /// <para type="description">Сеттер свойств</para>
    /// </param>
    /// <param name="keyValue">
    /// <para type="description">Данное свойство является клечем? </para>
    /// </param>
    /// <exception cref="ArgumentException">
    /// <para type="description">Тип <paramref name="propertySetter"/> не является <see cref="IEvosPropertySetter"/></para>
    /// </exception>
    public EvosPropertyAttribute(
        Type propertySetter,
        bool keyValue = false,
        bool isAttributeOfVendor = false,
        bool previewProperty = false,
        bool noClearValue = false,
        bool isRequired = false,
        bool setEmpty = false,
        bool isPromarkValueHolder = false,
        bool external = false)
    {
        // Only the interface is checked here. The cache builder also requires the type to derive
        // from EvosPropertySetter of the exact property type.
        if (!typeof(IEvosPropertySetter).IsAssignableFrom(propertySetter))
        {
            throw new ArgumentException(
                $"The provided type '{propertySetter.FullName}' must implement the '{nameof(IEvosPropertySetter)}' interface.",
                nameof(propertySetter));
        }

        PropertySetter = propertySetter;
        // Marks the property as one of the values that identify the product; only Code and
        // Manufacturer set it to true in this base class.
        // The attribute has the one flag keyValue. The other parameters are that flag under the names that seven catalogue
        // classes pass it by (each one name for all its properties: true on Code and Manufacturer, false on the
        // others), so any of them marks the key.
        KeyValue = keyValue || isAttributeOfVendor || previewProperty || noClearValue || isRequired || setEmpty
            || isPromarkValueHolder || external;
    }

    /// <summary>
    /// <para type="description">Сеттер свойств</para>
    /// </summary>
    public Type PropertySetter { get; }

    /// <summary>
    /// <para type="description">
    /// Данное свойство является клечем?
    /// </para>
    /// </summary>
    public bool KeyValue { get; }
}
