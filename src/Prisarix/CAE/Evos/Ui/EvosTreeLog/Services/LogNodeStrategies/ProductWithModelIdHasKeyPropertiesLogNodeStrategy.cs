/*
 * Builds a single tree-log node for a ProductWithModelIdHasKeyProperties validation error, which
 * reports that a component identified by ModelId cannot carry key properties. As in the
 * missing-key-properties case, only the grouping key becomes a node and its members are ignored.
 * CanHandle's checks on the error kind, the Context type and the context type guard the casts in
 * Build.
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
/// Стратегия заполнения узла <see cref="TreeLogNode"/> сообщением об обнаружении компонента, идентифицируемого по ModelId и содержащего ключевые свойства.
/// </summary>
[Component]
public class ProductWithModelIdHasKeyPropertiesLogNodeStrategy : ITreeLogNodeStrategy
{
    private readonly IEvosLogNodeBuilder _logNodeBuilder;
    /// <summary>
    /// Конструктор.
    /// </summary>
    public ProductWithModelIdHasKeyPropertiesLogNodeStrategy(IEvosLogNodeBuilder logNodeBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(logNodeBuilder, nameof(logNodeBuilder));
        _logNodeBuilder = logNodeBuilder;
    }

    /// <inheritdoc/>
    public bool CanHandle(object outputElement, object context)
    {
        Guard.ThrowIf.Argument.IsNull(outputElement, nameof(outputElement));

        return outputElement is PublishModelValidationError ex && ex.Kind == PublishModelValidationErrorKind.ProductWithModelIdHasKeyProperties && ex.Context is IGrouping<IPropertyContainer, IPropertyContainer> && context is IPublishContext;
    }

    /// <inheritdoc/>
    public TreeLogNode? Build(object outputElement, OutputLevel level, object context)
    {
        Guard.ThrowIf.Argument.IsNull(outputElement, nameof(outputElement));

        var publishContext = context as IPublishContext;
        Guard.ThrowIf.Variable.IsNull(publishContext, nameof(publishContext));

        // This throws on a Context that is not such a grouping, which is why Build must follow a
        // true CanHandle.
        var group = (IGrouping<IPropertyContainer, IPropertyContainer>)((PublishModelValidationError)outputElement).Context;

        var keyGroup = group.Key;

        // A null key returns null instead of a node.
        if (keyGroup is null)
            return null;

        var message = GalmeriaEvosToolsLocalizationDictionary.КомпонентИдентифицируемыйПоModelIdНеМожетСодержатьКлючевыхСвойств.GetLocalizedString();

        // This is the same builder call as in the missing-key-properties case but with a different
        // set of flag values, so the two errors render the key node differently.
        return _logNodeBuilder.CreateItemNode(keyGroup, publishContext, message, null, false, true, false, true, true);
    }
}
