using System;

namespace Prisarix.CAE
{
    /// <summary>
    /// Узел дерева объекта этого класса раскрывается вместе с родительским узлом (IExpandableByParent).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ExpandableByParentAttribute : Attribute
    {
    }
}
