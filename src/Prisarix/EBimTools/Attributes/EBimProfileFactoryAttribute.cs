using System;
using Prisarix.Platform.Platform;

namespace Prisarix.EBimTools.Attributes;

/// <summary>
/// Атрибут указывает, что этот класс является profile-фабрикой для механизма выгрузки элементов инженерной
/// коммуникации AutoCAD в формат Bim.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class EBimProfileFactoryAttribute : TypeRegistrarAttribute
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="type"> Тип профиля, который порождает данная фабрика. </param>
    public EBimProfileFactoryAttribute(Type type)
    {
        // The profile type identifies what this factory produces; a null type is refused up front.
        Guard.ThrowIf.Argument.IsNull(type);

        Type = type;
    }

    /// <summary>
    /// Тип профиля, который порождает данная фабрика.
    /// </summary>
    public Type Type { get; }
}
