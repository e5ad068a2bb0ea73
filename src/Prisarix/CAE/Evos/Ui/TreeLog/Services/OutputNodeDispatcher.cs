/*
 * Routes each output payload to the builder registered for its exact runtime type. The lookup is
 * built once from all injected builders. If two builders claim the same payload type, construction
 * fails.
 */
using System;
using System.Collections.Generic;
using Evos.Api.Model.Output;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.ViewModels;
using Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Ui.TreeLog.Services;

[Component]
public sealed class OutputNodeDispatcher : IOutputNodeDispatcher
{
    private readonly IReadOnlyDictionary<Type, IOutputNodeBuilder> _builders;
    
    public OutputNodeDispatcher(
        IEnumerable<IOutputNodeBuilder> builders)
    {
        Guard.ThrowIf.Argument.IsNull(builders, nameof(builders));

        var map = new Dictionary<Type, IOutputNodeBuilder>();
        foreach (var builder in builders)
        {
            if (!map.TryAdd(builder.PayloadType, builder))
            {
                throw new InvalidOperationException(
                    $"Несколько {nameof(IOutputNodeBuilder)} зарегистрированы для нагрузки {builder.PayloadType}.");
            }
        }
        
        _builders = map;
    }
    
    public TreeLogNode? Build(
        OutputPayload payload,
        OutputLevel level,
        object? context)
    {
        Guard.ThrowIf.Argument.IsNull(payload, nameof(payload));
        
        // The lookup uses the exact type, so a derived payload type without its own builder does
        // not reach its base type's builder. It falls back to a single node that shows the payload
        // message at the given level.
        return _builders.TryGetValue(payload.GetType(), out var builder)
            ? builder.Build(payload, level, context)
            : new(new LogMessageViewModel(payload.Message, level));
    }
}
