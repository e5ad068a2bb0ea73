/*
 * Turns an export payload into one expanded error node listing every property whose value could
 * not be set on the object. BuildCore checks the payload and the context, then takes the payload's
 * result and casts the context to a publish context. It sorts and names the result's issues
 * through BuildNotFilledExportablePropertiesViewModels. It then wraps the property container, its
 * header and its evos properties in a PropertyContainerViewModel. Last, the action provider adds
 * buttons to the finished node. GetSortOrder and GetIssueDescription are the two lookups the issue
 * mapping uses for each entry.
 */
using System.Collections.Generic;
using System.Linq;
using Evos.Api.Model.Output;
using Prisarix.CAE.Db.Evos;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.ViewModels;
using Prisarix.CAE.Evos.Ui.TreeLog.Services;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.Services.OutputNodeBuilders
{
    /// <summary>
    /// Билдер узла ноды неотправленных свойств <see cref="ExportObjectPropertiesOutputPayload"/> для вывода в дерево логов.
    /// </summary>
    [Component]
    public sealed class ExportObjectPropertiesOutputNodeBuilder : OutputNodeBuilderBase<ExportObjectPropertiesOutputPayload>
    {
        /// <summary>
        /// Supplies the object header and evos properties shown in the node, both computed from the
        /// property container and, for the header, the publish context.
        /// </summary>
        private readonly IEvosUiPropertyPresenter _uiPropertyPresenter;
        /// <summary>
        /// Attaches button actions to the finished node, so it must run after the node exists.
        /// </summary>
        private readonly IEvosLogActionProvider _actionProvider;

        /// <inheritdoc cref="ExportObjectPropertiesOutputNodeBuilder"/>.
        public ExportObjectPropertiesOutputNodeBuilder(
            IEvosUiPropertyPresenter uiPropertyPresenter,
            IEvosLogActionProvider actionProvider)
        {
            Guard.ThrowIf.Argument.IsNull(uiPropertyPresenter);
            Guard.ThrowIf.Argument.IsNull(actionProvider);

            _uiPropertyPresenter = uiPropertyPresenter;
            _actionProvider = actionProvider;
        }

        /// <inheritdoc cref="OutputNodeBuilderBase{TOutputPayload}.BuildCore(TOutputPayload,OutputLevel,object)"/>
        protected override TreeLogNode BuildCore(
            ExportObjectPropertiesOutputPayload payload,
            OutputLevel level,
            object context)
        {
            Guard.ThrowIf.Argument.IsNull(payload);
            Guard.ThrowIf.Argument.IsNull(context);

            var result = payload.Result;
            // Any context that is not an IPublishContext becomes null here and is rejected on the
            // next line, so callers must pass a publish context.
            var publishContext = context as Db.Evos.Interface.IPublishContext;
            Guard.ThrowIf.Variable.IsNull(publishContext);

            // ToList runs the sorted query once, so the view model receives a fixed list rather
            // than a lazy sequence.
            var notFilledPropertyViewModels = BuildNotFilledExportablePropertiesViewModels(result.Issues).ToList();

            // The node is built at Error level whatever level was passed in, and it takes its
            // headers from the localization dictionary.
            var node = new TreeLogNode(new PropertyContainerViewModel(result.PropertyContainer,
                header: LocalizationManagerExtension.GetLocalizedString(
                    GalmeriaEvosToolsLocalizationDictionary.НеУдалосьВыставитьСвойстваСОДДляОбъекта),
                sourceObjectHeader: _uiPropertyPresenter.GetObjectHeader(result.PropertyContainer, publishContext),
                level: OutputLevel.Error,
                exportableProperties: notFilledPropertyViewModels,
                exportablePropertiesSectionLabel:
                LocalizationManagerExtension.GetLocalizedString(
                    GalmeriaEvosToolsLocalizationDictionary.СвойстваКоторыеНеУдалосьВыставить),
                evosProperties: _uiPropertyPresenter.GetEvosProperties(result.PropertyContainer)))
            {
                // Opens the node so the failed properties are visible without a click.
                IsExpanded = true,
            };

            // Buttons are added last because they attach to the node that was just created.
            _actionProvider.AddButtonActions(node, result.PropertyContainer, publishContext);

            return node;
        }

        /// <summary> Создает список вью моделей свойств, которые не удалось выгрузить в ОДД. </summary>
        private static IEnumerable<ExportablePropertyViewModel> BuildNotFilledExportablePropertiesViewModels(
            IReadOnlyList<PropertyExportIssue> properties)
        {
            // Entries are ordered Exception, ParseError, NotInitialized, Skipped, then any other
            // result, with ties broken by raw property name. For example, Skipped "A" and
            // Exception "B" come out as B, then A.
            return properties
                .OrderBy(exportIssue => GetSortOrder(exportIssue.Result)).ThenBy(exportIssue => exportIssue.Property.Name)
                .Select(exportIssue =>
                {
                    var property = exportIssue.Property;

                    // The attribute is found, inherited ones included, only when its Text is
                    // non-null and does not render as an empty string; otherwise the result is
                    // null.
                    var descriptionAttribute = AttributeExtensions.GetAttributeSafe<PropertyAttribute>(
                        property,
                        inherit: true,
                        attribute => attribute is { Text: not null } && !string.Equals(attribute.Text.ToString(), string.Empty));

                    // Falls back to the raw property name when no such attribute exists or
                    // localization returns null.
                    string propertyName = descriptionAttribute is null
                        ? property.Name
                        : LocalizationManager.Localize(descriptionAttribute.Text) ?? property.Name;

                    // IsEmpty is set for every entry, because each one is a property that could
                    // not be filled; Status keeps the raw result for the view.
                    return new ExportablePropertyViewModel
                    {
                        Name = propertyName,
                        Value = GetIssueDescription(exportIssue.Result),
                        IsEmpty = true,
                        Status = exportIssue.Result,
                    };
                });
        }

        /// <summary> Получает порядок ранжирования по видам блокирующих ошибок переопределения свойства. </summary>
        private static int GetSortOrder(SettingPropertyResult result)
        {
            // The rank decides display order: lower numbers sort first, and any value not listed
            // shares the last rank, 4.
            return result switch
            {
                SettingPropertyResult.Exception => 0,
                SettingPropertyResult.ParseError => 1,
                SettingPropertyResult.NotInitialized => 2,
                SettingPropertyResult.Skipped => 3,
                _ => 4,
            };
        }

        /// <summary> Формирует текстовое описание проблемы, с которой нельзя скомпоновать свойство ОДД. </summary>
        private static string GetIssueDescription(SettingPropertyResult result)
        {
            // Each of the four known results maps to its own localized text; any other value shows
            // its enum name via ToString.
            return result switch
            {
                SettingPropertyResult.Exception => LocalizationManagerExtension.GetLocalizedString(
                    GalmeriaEvosToolsLocalizationDictionary.НеУдалосьПреобразоватьЗначение),
                SettingPropertyResult.ParseError => LocalizationManagerExtension.GetLocalizedString(
                    GalmeriaEvosToolsLocalizationDictionary.ОтрицательноеЗначение),
                SettingPropertyResult.NotInitialized => LocalizationManagerExtension.GetLocalizedString(
                    GalmeriaEvosToolsLocalizationDictionary.НеЗаполнено),
                SettingPropertyResult.Skipped => LocalizationManagerExtension.GetLocalizedString(
                    GalmeriaEvosToolsLocalizationDictionary.СвойствоБылоПропущено),
                _ => result.ToString(),
            };
        }
    }
}
