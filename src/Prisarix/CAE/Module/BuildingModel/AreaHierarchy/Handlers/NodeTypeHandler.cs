using System;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Handlers;

/// <summary>
/// Базовый обработчик типизированного узла иерархии пространственных областей.
/// </summary>
/// <typeparam name="TNode"> Тип узла иерархии, обрабатываемый конкретным обработчиком. </typeparam>
internal abstract class NodeTypeHandler<TNode> : INodeTypeHandler
    where TNode : AreaHierarchyNode
{
    /// <inheritdoc cref="INodeTypeHandler.NodeType" />
    public Type NodeType => typeof(TNode);

    /// <summary>
    /// Проверяет тип узла и возвращает его к конкретному типу обработчика.
    /// </summary>
    /// <param name="node"> Узел иерархии, переданный в обработчик. </param>
    /// <exception cref="InvalidOperationException"> Узел не соответствует типу обработчика. </exception>
    protected TNode GetNode(AreaHierarchyNode node)
    {
        // Guards against a registry mapping a node to the wrong handler; a mismatched node throws
        // instead of producing an invalid cast.
        if (node is not TNode typedNode)
        {
            throw new InvalidOperationException(GetType().Name + " cannot process " + node.GetType().Name + ".");
        }

        return typedNode;
    }
}
