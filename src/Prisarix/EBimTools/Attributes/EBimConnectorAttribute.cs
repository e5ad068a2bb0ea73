using System;

namespace Prisarix.EBimTools.Attributes;

/// <summary>
/// Атрибут указывает, что этот класс является connector-фабрикой для механизма выгрузки элементов инженерной
/// коммуникации AutoCAD в формат Bim.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class EBimConnectorAttribute : Attribute
{
}
