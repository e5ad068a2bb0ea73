using System;

namespace Prisarix.CAE
{
    /// <summary>
    /// Узлы дерева объекта этого класса раскрывают свои дочерние узлы сами (IChildrenExpander).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ChildrenExpanderAttribute : Attribute
    {
    }
}
