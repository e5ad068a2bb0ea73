using System;

namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Помечает тип объекта, узел которого в дереве раскрывается вместе с родительским узлом
    /// (см. IExpandableByParent).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, Inherited = true)]
    public sealed class ExpandableByParentAttribute : Attribute
    {
    }
}
