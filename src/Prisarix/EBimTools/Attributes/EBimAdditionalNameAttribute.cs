using System;

namespace Prisarix.EBimTools.Attributes;

/// <summary>
/// Атрибут указывает, что это свойство содержит дополнительное обозначение для элемента.
/// Значение этого свойств будет присвоено 'Дополнительное обозначение' для EBim-элемента.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class EBimAdditionalNameAttribute : Attribute
{
}
