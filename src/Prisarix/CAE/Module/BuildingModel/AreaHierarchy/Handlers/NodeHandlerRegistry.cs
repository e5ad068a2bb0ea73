using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.ModuleBase;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Handlers;

/// <summary>
/// Базовый реестр обработчиков типов узлов иерархии.
/// </summary>
/// <typeparam name="THandler"> Тип обработчика узлов. </typeparam>
internal abstract class NodeHandlerRegistry<THandler> : CwComponent
    where THandler : class, INodeTypeHandler
{
    /// <summary>
    /// Реестр коллбэков операций иерархии по типу узла
    /// </summary>
    private readonly IReadOnlyDictionary<Type, THandler> _handlers;

    /// <param name="handlers"> Список обработчиков типов узлов иерархии. </param>
    /// <exception cref="NullReferenceException"> переданный список "null" </exception>
    /// <exception cref="ArgumentException"> обработчик уже зарегистрирован для типа узла </exception>
    protected NodeHandlerRegistry(IReadOnlyList<THandler> handlers)
    {
        Guard.ThrowIf.Argument.IsNull(handlers);

        // ToDictionary throws ArgumentException when two handlers report the same node type, so
        // each node type may be registered at most once.
        _handlers = handlers.ToDictionary(handler => handler.NodeType);
    }

    /// <summary> Обработчик для узла определенного типа. </summary>
    /// <param name="node">  Узел иерархии. </param>
    /// <exception cref="NullReferenceException"> переданный узел "null" </exception>
    /// <exception cref="InvalidOperationException"> обработчик не зарегистрирован для типа узла </exception>
    public THandler For(AreaHierarchyNode node)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        // Lookup uses the exact runtime type, so a node subclass does not fall back to its base
        // type's handler.
        if (_handlers.TryGetValue(node.GetType(), out var handler))
        {
            return handler;
        }

        // Thrown when no handler is registered for the node's exact type.
        throw new InvalidOperationException(typeof(THandler).Name + " is not registered for " + node.GetType().Name + ".");
    }
}
