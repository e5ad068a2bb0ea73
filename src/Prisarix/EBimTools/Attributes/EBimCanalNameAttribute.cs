using System;

namespace Prisarix.EBimTools.Attributes;

/// <summary>
/// Атрибут указывает, что это свойство содержит номер проточной части.
/// Значение этого свойств будет присвоено 'Номер проточной части' для EBim-элемента.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class EBimCanalNameAttribute : Attribute
{
}
