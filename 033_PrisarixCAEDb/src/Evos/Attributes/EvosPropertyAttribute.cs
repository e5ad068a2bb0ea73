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
    public EvosPropertyAttribute(Type propertySetter, bool keyValue)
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
