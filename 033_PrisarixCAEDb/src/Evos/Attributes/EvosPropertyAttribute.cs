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
        KeyValue = keyValue;
        IsAttributeOfVendor = isAttributeOfVendor;
        PreviewProperty = previewProperty;
        NoClearValue = noClearValue;
        IsRequired = isRequired;
        SetEmpty = setEmpty;
        IsPromarkValueHolder = isPromarkValueHolder;
        External = external;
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

    /// <summary>
    /// The value is an attribute of the vendor's catalog item rather than of the project object.
    /// </summary>
    public bool IsAttributeOfVendor { get; }

    /// <summary>
    /// The value is shown in the preview of the exported properties.
    /// </summary>
    public bool PreviewProperty { get; }

    /// <summary>
    /// An empty value does not clear the value exported before.
    /// </summary>
    public bool NoClearValue { get; }

    /// <summary>
    /// The value must be set for the export to be complete.
    /// </summary>
    public bool IsRequired { get; }

    /// <summary>
    /// An empty value is exported as empty instead of being left out.
    /// </summary>
    public bool SetEmpty { get; }

    /// <summary>
    /// The property holds the value of the marking.
    /// </summary>
    public bool IsPromarkValueHolder { get; }

    /// <summary>
    /// The value comes from outside the object (another object or a service).
    /// </summary>
    public bool External { get; }
}
