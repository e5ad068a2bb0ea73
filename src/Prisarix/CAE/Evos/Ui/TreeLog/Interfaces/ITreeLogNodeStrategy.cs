namespace Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;

/// <summary>
/// A strategy that builds the log tree node of the output elements of one kind; the resolver asks
/// the strategies in order and takes the first that can handle the element.
/// </summary>
public interface ITreeLogNodeStrategy : ITreeLogNodeStrategyBase
{
}
