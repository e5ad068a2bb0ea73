using Evos.Api.Model.Output;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.ViewModels;
using Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Ui.TreeLog.Services;

/// <summary>
/// Базовая стратегия построения узла в журнале TreeLog.
/// </summary>
[Component]
public class TreeLogNodeFallbackStrategy : ITreeLogNodeFallbackStrategy
{
    /// <inheritdoc/>
    public bool CanHandle(object outputElement, object context)
    {
        // The null check still runs even though the answer is always true, so a null element fails
        // here as it does in the specific strategies.
        Guard.ThrowIf.Argument.IsNull(outputElement, nameof(outputElement));
        // Стратегия последний вариант, способна обрабатывать любой тип объекта
        return true;
    }

    /// <inheritdoc/>
    public TreeLogNode Build(object outputElement, OutputLevel level, object context)
    {
        Guard.ThrowIf.Argument.IsNull(outputElement, nameof(outputElement));

        // Any element becomes a plain message node built from its ToString text at the given
        // level, so an unrecognised error is still shown.
        return new(new LogMessageViewModel(outputElement.ToString(), level));
    }
}
