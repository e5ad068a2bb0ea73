using System;

namespace Prisarix.EBimTools.Attributes;

/// <summary>
/// Атрибут указывает, что этот класс является частью объединённого EBim-элемента.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class EBimCombinedElementPartAttribute : Attribute
{
}
