using System;
using Prisarix.Platform.Platform;

namespace Prisarix.EBimTools.Attributes;

/// <summary>
/// Атрибут указывает, что этот класс является element-фабрикой для механизма выгрузки элементов инженерной
/// коммуникации AutoCAD в формат Bim.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class EBimElementFactoryAttribute : TypeRegistrarAttribute
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="type"> Тип элемента, который порождает данная фабрика. </param>
    public EBimElementFactoryAttribute(Type type)
    {
        // The element type is the registration key, so a null type is refused at attribute
        // construction.
        Guard.ThrowIf.Argument.IsNull(type);

        Type = type;
    }

    /// <summary>
    /// Тип элемента, который порождает данная фабрика.
    /// </summary>
    public Type Type { get; }
}
