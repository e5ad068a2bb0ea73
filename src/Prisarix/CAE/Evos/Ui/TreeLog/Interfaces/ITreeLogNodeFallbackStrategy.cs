namespace Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;

/// <summary>
/// The strategy the resolver falls back to when no other can handle an output element: it handles
/// any element.
/// </summary>
public interface ITreeLogNodeFallbackStrategy : ITreeLogNodeStrategyBase
{
}
