using System;
using Prisarix.Platform.Platform;

namespace Prisarix.EBimTools.Attributes;

/// <summary>
/// Атрибут указывает, что этот класс является shape-фабрикой для механизма выгрузки элементов инженерной
/// коммуникации AutoCAD в формат Bim.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class EBimShapeFactoryAttribute : TypeRegistrarAttribute
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="type"> Тип фрагмента, который порождает данная фабрика. </param>
    public EBimShapeFactoryAttribute(Type type)
    {
        // The shape type identifies what this factory produces; a null type is refused up front.
        Guard.ThrowIf.Argument.IsNull(type);

        Type = type;
    }

    /// <summary>
    /// Тип фрагмента, который порождает данная фабрика.
    /// </summary>
    public Type Type { get; }
}
