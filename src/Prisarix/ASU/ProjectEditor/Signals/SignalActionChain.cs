using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Signals;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// <summary>
/// Функциональные признаки сигнала: упорядоченный набор операций.
/// </summary>
public readonly record struct SignalActionChain(ImmutableArray<SignalAction> Actions);
