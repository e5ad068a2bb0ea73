/*
 * Attaches click actions to a tree log node according to the source object behind its property
 * container. The source object is looked up through the publish context's product registry. A CAD
 * object gets a command that highlights its main owner on the plan. Any other object gets a
 * command from the first injected database opener that accepts it. Actions are keyed by localized
 * text in the node's Actions dictionary, so a later assignment under the same text replaces an
 * earlier one.
 */
using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.UI.Commands;
using Prisarix.Utils;
using Evos.Api.Model;
using System;
using System.Collections.Generic;
using Prisarix.CAE.Evos.Interfaces;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.Services
{
    [Component]
    public class EvosLogActionProvider : IEvosLogActionProvider
    {
        private readonly ICadShowOnPlanService _cadShowOnPlanService;
        private readonly IDialogStackMessageBox _messageBox;
        private readonly ICadInteractionFromDialogService _cadInteractionFromDialogService;
        /// <summary>
        /// These openers are checked in the order the injected sequence yields them; unlike in the
        /// property presenter, no Priority ordering is applied here.
        /// </summary>
        private readonly IEnumerable<IDbObjectOpener> _dbObjectOpeners;

        public EvosLogActionProvider(ICadShowOnPlanService cadShowOnPlanService,
            IDialogStackMessageBox messageBox,
            ICadInteractionFromDialogService cadInteractionFromDialogService,
            IEnumerable<IDbObjectOpener> dbObjectOpeners)
        {
            Guard.ThrowIf.Argument.IsNull(cadShowOnPlanService, nameof(cadShowOnPlanService));
            Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            Guard.ThrowIf.Argument.IsNull(cadInteractionFromDialogService, nameof(cadInteractionFromDialogService));
            Guard.ThrowIf.Argument.IsNull(dbObjectOpeners, nameof(dbObjectOpeners));

            _cadShowOnPlanService = cadShowOnPlanService;
            _cadInteractionFromDialogService = cadInteractionFromDialogService;
            _messageBox = messageBox;
            _dbObjectOpeners = dbObjectOpeners;
        }

        public void AddButtonActions(TreeLogNode node,
            IReadOnlyExchangePropertyContainer propertyContainer, IPublishContext publishContext)
        {
            Guard.ThrowIf.Argument.IsNull(publishContext, nameof(publishContext));
            Guard.ThrowIf.Argument.IsNull(propertyContainer, nameof(propertyContainer));
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));

            // A container with no registered source object gets no actions at all, so its node is
            // shown without buttons.
            var sourceObj = publishContext.ProductRegistry.GetSourceObject(propertyContainer);
            if (sourceObj == null)
                return;

            if (sourceObj is AcadObject acadObj)
            {
                // Кнопка "Показать на плане"
                var showOnPlanKey = GalmeriaEvosToolsLocalizationDictionary.ПоказатьНаПлане.GetLocalizedString();
                node.Actions[showOnPlanKey] =
                    new RelayCommand(_ =>
                    {
                        try
                        {
                            // The command captures acadObj, so MainOwner.AcId is read when the
                            // button is clicked rather than when the node is built; the object is
                            // shown in red.
                            _cadInteractionFromDialogService.RunWithCadAccess(() => { _cadShowOnPlanService.ShowObject(acadObj.MainOwner.AcId, new ShowObjectSettings { Color = CwColors.Red }); });
                        }
                        catch (Exception exception)
                        {
                            // Exceptions that reach this point from RunWithCadAccess are reported
                            // rather than rethrown: the localized error text and the exception
                            // message are shown on two lines, with an empty caption and an error
                            // icon.
                            _messageBox.Show(
                                GalmeriaEvosToolsLocalizationDictionary.НеУдалосьОткрытьОбъектНаПлане.GetLocalizedString() + "\n" + exception.Message,
                                string.Empty,
                                MessageBoxImage.Error);
                        }
                    });
            }
            else
            {
                // Кнопка "Открыть БД"
                var openObjInDbKey = GalmeriaEvosToolsLocalizationDictionary.ОткрытьБд.GetLocalizedString();
                // Only the first opener whose CanShow accepts the object is used, and the loop
                // stops there; if no opener accepts it, no open action is added.
                foreach (var opener in _dbObjectOpeners)
                {
                    if (opener.CanShow(sourceObj))
                    {
                        node.Actions[openObjInDbKey] = new RelayCommand(_ => { opener.Show(sourceObj); });
                        break;
                    }
                }
            }
        }
    }
}
