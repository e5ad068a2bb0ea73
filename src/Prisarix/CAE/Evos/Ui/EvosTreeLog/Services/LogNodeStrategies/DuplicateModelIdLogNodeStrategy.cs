/*
 * Builds a tree-log node for a DuplicateModelId validation error. The result is a group root node
 * for the grouping key, holding one numbered child for each non-null member. Its header states how
 * many objects share the key's ModelId and shows that ModelId. CanHandle checks the error kind,
 * that Context is a grouping of property containers, and that the context is a publish context;
 * Build's casts depend on those checks. The presenter supplies the ModelId text and the builder
 * creates the nodes.
 */
using System.Linq;
using Evos.Api.Model.Cds;
using Evos.Api.Model.Output;
using Evos.Api.Model.Publish;
using Prisarix.CAE.Db.Evos;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.ViewModels;
using Prisarix.Utils;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.Services.LogNodeStrategies;

/// <summary>
/// Стратегия заполнения узла <see cref="TreeLogNode"/> сообщением об обнаружении объектов c одинаковыми ModelId.
/// </summary>
[Component]
public class DuplicateModelIdLogNodeStrategy: ITreeLogNodeStrategy
{
    /// <summary>
    /// Used only to read the ModelId of the group key for the header text.
    /// </summary>
    private readonly IEvosUiPropertyPresenter _uiPropertyPresenter;
    private readonly IEvosLogNodeBuilder _logNodeBuilder;
    /// <summary>
    /// Конструктор.
    /// </summary>
    public DuplicateModelIdLogNodeStrategy(IEvosUiPropertyPresenter uiPropertyPresenter, IEvosLogNodeBuilder logNodeBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(uiPropertyPresenter, nameof(uiPropertyPresenter));
        Guard.ThrowIf.Argument.IsNull(logNodeBuilder, nameof(logNodeBuilder));
        _uiPropertyPresenter = uiPropertyPresenter;
        _logNodeBuilder = logNodeBuilder;
    }

    /// <inheritdoc/>
    public bool CanHandle(object outputElement, object context)
    {
        Guard.ThrowIf.Argument.IsNull(outputElement, nameof(outputElement));

        return outputElement is PublishModelValidationError ex && ex.Kind == PublishModelValidationErrorKind.DuplicateModelId && ex.Context is IGrouping<IPropertyContainer, IPropertyContainer> && context is IPublishContext;
    }

    /// <inheritdoc/>
    public TreeLogNode? Build(object outputElement, OutputLevel level, object context)
    {
        Guard.ThrowIf.Argument.IsNull(outputElement, nameof(outputElement));

        var publishContext = context as IPublishContext;
        Guard.ThrowIf.Variable.IsNull(publishContext, nameof(publishContext));

        // This cast is unchecked and throws unless CanHandle returned true for the same element.
        var group = (IGrouping<IPropertyContainer, IPropertyContainer>)((PublishModelValidationError)outputElement).Context;

        // Without a key there is no ModelId to show, so no node is returned.
        if (group.Key is null)
            return null;

        var modelId = _uiPropertyPresenter.GetModelId(group.Key);

        var headerText = $"{GalmeriaEvosToolsLocalizationDictionary.ОбнаруженыОбъектыБд.GetLocalizedString()} ({group.Count()}) {GalmeriaEvosToolsLocalizationDictionary.СОдинаковымModelId.GetLocalizedString()}: {modelId}";

        // The root is built from the key and header alone; unlike the child nodes, it does not
        // receive the publish context.
        var node = _logNodeBuilder.CreateGroupRootNode(group.Key, headerText);

        // Only added children are numbered. For members A, null, B the children get 1 and 2, while
        // the header count reads 3.
        var counter = 1;
        foreach (var item in group)
        {
            if (item is null) continue;

            var childNode = _logNodeBuilder.CreateItemNode(item, publishContext, null, counter++, isInstance: true, withModelId: true);
            node.Children.Add(childNode);
        }

        return node;
    }
}
