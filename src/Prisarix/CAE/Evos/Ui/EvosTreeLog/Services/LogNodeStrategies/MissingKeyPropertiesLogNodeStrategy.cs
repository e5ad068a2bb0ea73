/*
 * Builds a single tree-log node for a MissingKeyProperties validation error. Only the grouping key
 * is shown, as one item node carrying the localized message about missing key properties; the
 * group's members are never read. CanHandle checks the error kind, the Context type and the
 * publish context, and the casts in Build depend on those checks.
 */
using System.Linq;
using Evos.Api.Model.Cds;
using Evos.Api.Model.Output;
using Evos.Api.Model.Publish;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using Prisarix.Utils;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.Services.LogNodeStrategies;

/// <summary>
/// Стратегия заполнения узла <see cref="TreeLogNode"/> сообщением об обнаружении компонента с незаполненными ключевыми свойствами.
/// </summary>
[Component]
public class MissingKeyPropertiesLogNodeStrategy : ITreeLogNodeStrategy
{
    /// <summary>
    /// The builder that creates the single item node returned by Build.
    /// </summary>
    private readonly IEvosLogNodeBuilder _logNodeBuilder;

    /// <summary>
    /// Конструктор.
    /// </summary>
    public MissingKeyPropertiesLogNodeStrategy(IEvosLogNodeBuilder logNodeBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(logNodeBuilder, nameof(logNodeBuilder));
        _logNodeBuilder = logNodeBuilder;
    }

    /// <inheritdoc/>
    public bool CanHandle(object outputElement, object context)
    {
        Guard.ThrowIf.Argument.IsNull(outputElement, nameof(outputElement));

        return outputElement is PublishModelValidationError ex && ex.Kind == PublishModelValidationErrorKind.MissingKeyProperties && ex.Context is IGrouping<IPropertyContainer, IPropertyContainer> && context is IPublishContext;
    }

    /// <inheritdoc/>
    public TreeLogNode? Build(object outputElement, OutputLevel level, object context)
    {
        Guard.ThrowIf.Argument.IsNull(outputElement, nameof(outputElement));

        var publishContext = context as IPublishContext;
        Guard.ThrowIf.Variable.IsNull(publishContext, nameof(publishContext));

        // The grouping is cast only to reach its key. A Context of any other type would throw
        // here, so CanHandle must have returned true first.
        var group = (IGrouping<IPropertyContainer, IPropertyContainer>)((PublishModelValidationError)outputElement).Context;

        var keyGroup = group.Key;

        // With no key there is nothing to report, so null is returned.
        if (keyGroup is null)
            return null;

        var message = GalmeriaEvosToolsLocalizationDictionary.ОбнаруженОбъектБдсНезаполненнымиКлючевымиСвойствами.GetLocalizedString();

        return _logNodeBuilder.CreateItemNode(keyGroup, publishContext, message, null, false, false, true, true, false);
    }
}
