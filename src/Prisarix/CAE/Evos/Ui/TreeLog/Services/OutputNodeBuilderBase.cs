/*
 * Base for builders that handle one payload type. It reports that type and casts the incoming
 * payload to it before calling the typed BuildCore.
 */
using System;
using Evos.Api.Model.Output;
using Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;

namespace Prisarix.CAE.Evos.Ui.TreeLog.Services;

/// <summary> Базовый билдер: фиксирует тип нагрузки, делегирует сборку дерева реальному билдеру. </summary>
public abstract class OutputNodeBuilderBase<TPayload> : IOutputNodeBuilder
    where TPayload : OutputPayload
{
    public Type PayloadType => typeof(TPayload);
    
    /// <inheritdoc />
    public TreeLogNode? Build(
        OutputPayload payload,
        OutputLevel level,
        object? context)
    {
        // The cast throws InvalidCastException for a payload of an unrelated type. The dispatcher
        // prevents this by picking builders by the payload's runtime type.
        return BuildCore((TPayload)payload, level, context);
    }

    protected abstract TreeLogNode? BuildCore(
        TPayload payload,
        OutputLevel level,
        object? context);
}
