/*
 * Strategy contract: check whether an output element and context are handled, then build a node.
 */
namespace Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;

public interface ITreeLogNodeStrategyBase
{
    bool CanHandle(object outputElement, object context);
    TreeLog.ViewModels.TreeLogNode Build(object outputElement, global::Evos.Api.Model.Output.OutputLevel level, object context);
}
