using Prisarix.Acad;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE;

/// <summary>
///   Описывает фильтр объектов, которые используются при обработке корней спецификации в виде Prisarix.Acad.ISpecRootComlex.
/// </summary>
public sealed class SpecRootComlexObjectsFilter : IDocumentObjectsFilter
{
    #region методы

    /// <summary>
    ///   Возвращает, нужно ли использовать объект в документе
    /// </summary>
    /// <param name="obj"> Объект </param>
    public bool UseObjectInDocument(object obj)
    {
        // Only AcadNode objects with a parent are restricted; every other object, and a node
        // without a parent, passes.
        if (obj is AcadNode node)
        {
            if (node.ParentObject is not null)
            {
                // A child node is used only when its parent is a spec root complex that allows
                // sub-nodes in the specification.
                return node.ParentObject is ISpecRootComlex specRootComlex && specRootComlex.IsUseSubNodesInSpec;
            }
        }

        return true;
    }

    #endregion
}
