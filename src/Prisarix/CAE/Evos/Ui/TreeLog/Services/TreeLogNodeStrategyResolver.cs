/*
 * Picks the strategy that builds a tree-log node for an output element. It takes the first
 * registered strategy whose CanHandle accepts the element and context, or the fallback strategy
 * when none does.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Ui.TreeLog.Services;

/// <summary>
/// Резолвер стратегий построения узлов журнала TreeLog.
/// </summary>
[Component]
public class TreeLogNodeStrategyResolver : ITreeLogNodeStrategyResolver
{
    private readonly IEnumerable<ITreeLogNodeStrategy> _strategies;
    private readonly ITreeLogNodeFallbackStrategy _fallbackStrategy;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="strategies">Набор стратегий построения узлов журнала.</param>
    public TreeLogNodeStrategyResolver(IEnumerable<ITreeLogNodeStrategy> strategies, ITreeLogNodeFallbackStrategy fallbackStrategy)
    {
        Guard.ThrowIf.Argument.IsNull(strategies, nameof(strategies));
        Guard.ThrowIf.Argument.IsNull(fallbackStrategy, nameof(fallbackStrategy));

        _strategies = strategies;
        _fallbackStrategy = fallbackStrategy;
    }

    /// <inheritdoc/>
    public ITreeLogNodeStrategyBase Resolve(object outputElement, object context)
    {
        Guard.ThrowIf.Argument.IsNull(outputElement, nameof(outputElement)); 

        // Enumeration order decides which strategy wins when several match. The five strategies in
        // this document each require a different error Kind, so at most one of them matches a
        // given error. The sequence is enumerated again on every call.
        var strategy = _strategies.FirstOrDefault(s => s.CanHandle(outputElement, context));

        // The constructor guards against a null fallback, so Resolve never returns null.
        return (ITreeLogNodeStrategyBase)strategy ?? _fallbackStrategy;
    }
}
