/*
 * Contract for choosing the node strategy for an output element and context.
 */
namespace Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;

public interface ITreeLogNodeStrategyResolver
{
    ITreeLogNodeStrategyBase Resolve(object outputElement, object context);
}
