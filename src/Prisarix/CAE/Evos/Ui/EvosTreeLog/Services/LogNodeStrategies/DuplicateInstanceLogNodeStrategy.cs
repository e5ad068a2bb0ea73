/*
 * Turns a duplicate-instance validation error into a tree-log node. The result is a header node
 * for the group key, labelled with the group size, holding one numbered child for each non-null
 * group member. CanHandle accepts the error only when its Kind is DuplicateInstance, its Context
 * is a grouping of property containers and the context is a publish context. Build's unchecked
 * casts rely on those checks. The injected builder creates every node.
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
/// Стратегия заполнения узла <see cref="TreeLogNode"/> сообщением об обнаружении объектов плана с совпадающим набором ключевых свойств.
/// </summary>
[Component]
public class DuplicateInstanceLogNodeStrategy : ITreeLogNodeStrategy
{
    /// <summary>
    /// The one builder that creates both the header node and every child node.
    /// </summary>
    private readonly IEvosLogNodeBuilder _logNodeBuilder;

    /// <summary>
    /// Конструктор.
    /// </summary>
    public DuplicateInstanceLogNodeStrategy(IEvosLogNodeBuilder logNodeBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(logNodeBuilder, nameof(logNodeBuilder));
        _logNodeBuilder = logNodeBuilder;
    }

    /// <inheritdoc/>
    public bool CanHandle(object outputElement, object context)
    {
        Guard.ThrowIf.Argument.IsNull(outputElement, nameof(outputElement));

        return outputElement is PublishModelValidationError ex && ex.Kind == PublishModelValidationErrorKind.DuplicateInstance && ex.Context is IGrouping<IPropertyContainer, IPropertyContainer> && context is IPublishContext;
    }

    /// <inheritdoc/>
    public TreeLogNode? Build(object outputElement, OutputLevel level, object context)
    {
        Guard.ThrowIf.Argument.IsNull(outputElement, nameof(outputElement));

        var publishContext = context as IPublishContext;
        Guard.ThrowIf.Variable.IsNull(publishContext, nameof(publishContext));

        // The cast is unchecked and throws for an element that CanHandle would reject, so Build
        // must only be called after CanHandle returns true.
        var group = (IGrouping<IPropertyContainer, IPropertyContainer>)((PublishModelValidationError)outputElement).Context;
        var keyGroup = group.Key;

        // A null key gives no node at all, so the caller gets null rather than a header with no
        // subject.
        if (keyGroup is null)
            return null;

        // Count() also counts null members. For a group of three with one null item, the header
        // reads (3) while only two children are added.
        var headerText = $"{GalmeriaEvosToolsLocalizationDictionary.ОбнаруженыОбъектыПлана.GetLocalizedString()} ({group.Count()}) {GalmeriaEvosToolsLocalizationDictionary.ССовпадающимНаборомКлючевыхСвойств.GetLocalizedString()}";
        var node = _logNodeBuilder.CreateItemNode(keyGroup, publishContext, headerText, null, false, false, true, false, false);

        // The counter moves on only when a child is added, so children are numbered 1, 2, … with
        // no gaps even when null members are skipped.
        var counter = 1;
        foreach (var item in group)
        {
            if (item is null) continue;

            var childNode = _logNodeBuilder.CreateItemNode(item, publishContext, null, counter++, true, false, false, false, false);
            node.Children.Add(childNode);
        }

        return node;
    }
}
