/*
 * Turns an ExportObjectPropertiesResult reported during publishing into an expanded tree-log node
 * listing the properties that could not be set. CanHandle accepts only that result type together
 * with an IPublishContext. Build relies on CanHandle having passed: it casts the element directly
 * and guards against a context that is not a publish context. After building the node, the action
 * provider adds button actions to it.
 */
using System.Linq;
using Evos.Api.Model.Output;
using JetBrains.Annotations;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.ViewModels;
using Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.Services.LogNodeStrategies;

[Component]
public class UnsetPropertiesLogNodeStrategy : ITreeLogNodeStrategy
{
    private readonly IEvosUiPropertyPresenter _uiPropertyPresenter;
    private readonly IEvosLogActionProvider _actionProvider;

    public UnsetPropertiesLogNodeStrategy(IEvosUiPropertyPresenter uiPropertyPresenter,
        IEvosLogActionProvider actionProvider)
    {
        Guard.ThrowIf.Argument.IsNull(uiPropertyPresenter, nameof(uiPropertyPresenter));
        Guard.ThrowIf.Argument.IsNull(actionProvider, nameof(actionProvider));
        _uiPropertyPresenter = uiPropertyPresenter;
        _actionProvider = actionProvider;
    }

    public bool CanHandle([NotNull] object outputElement, object context)
    {
        Guard.ThrowIf.Argument.IsNull(outputElement, nameof(outputElement));
        return outputElement is ExportObjectPropertiesResult && context is IPublishContext;
    }

    public TreeLogNode Build([NotNull] object outputElement, OutputLevel level, object context)
    {
        Guard.ThrowIf.Argument.IsNull(outputElement, nameof(outputElement));
        // This is a direct cast, so an element of another type throws InvalidCastException.
        var message = (ExportObjectPropertiesResult)outputElement;
        var publishContext = context as IPublishContext;
        Guard.ThrowIf.Variable.IsNull(publishContext, nameof(publishContext));

        var propsCollection =
            message.UnsetProperties
                .Select(property =>
                {
                    // The attribute is used only if its Text is non-null and not empty as a
                    // string. Without it, or when localization returns null, the property's own
                    // name is shown, and every entry is marked empty with an empty value.
                    PropertyAttribute attr = property.GetAttributeSafe<PropertyAttribute>(true, a => a != null && a.Text != null && a.Text.ToString() != string.Empty);
                    var name = attr != null ? LocalizationManager.Localize(attr.Text) ?? property.Name : property.Name;
                    return new ExportablePropertyViewModel
                    {
                        Name = name,
                        Value = string.Empty,
                        IsEmpty = true
                    };
                })
                .ToList();

        // The level argument is not used here; the view model is always built at Warning.
        var resultNode = new TreeLogNode(
            new PropertyContainerViewModel(message.PropertyContainer,
                GalmeriaEvosToolsLocalizationDictionary.НеУдалосьВыставитьСвойстваСОДДляОбъекта.GetLocalizedString(),
                _uiPropertyPresenter.GetObjectHeader(message.PropertyContainer, publishContext), null,
                OutputLevel.Warning, propsCollection,
                GalmeriaEvosToolsLocalizationDictionary.СвойстваКоторыеНеУдалосьВыставить.GetLocalizedString(),
                _uiPropertyPresenter.GetEvosProperties(message.PropertyContainer)))
        {
            IsExpanded = true
        };

        _actionProvider.AddButtonActions(resultNode, message.PropertyContainer, publishContext);
        return resultNode;
    }
}
