/*
 * Fills a feeder's context menu with report commands; each click handler passes the stored feeder
 * and a calculation mode to the feeder service's ShowPwReport.
 */
using Prisarix.CAE;
using Prisarix.Et;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.SCS;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Builds the report entries of the feeder's context menu. With section data it offers a normal
    /// and an emergency report, otherwise one combined entry.
    /// </summary>
    [EtModelContextMenuProvider(typeof(ElFider))]
    public sealed class ElFiderEtMenuProvider : IContextMenuItemsProvider
    {
        /// <summary>
        /// The feeder whose section data decides which entries appear, and which every handler
        /// passes on.
        /// </summary>
        private readonly ElFider _fider;
        private readonly IElFiderService _fiderService;

        public ElFiderEtMenuProvider(ElFider fider, IElFiderService fiderService)
        {
            _fider = fider;
            _fiderService = fiderService;
        }

        /// <summary>
        /// Builds a new list on each call, so the section-data check runs again each time the menu
        /// is requested.
        /// </summary>
        public System.Collections.Generic.List<ContextMenuCommandItem> GetMenuItems()
        {
            var commandItems = new System.Collections.Generic.List<ContextMenuCommandItem>();

            if (_fider.IsSectionCalculationData())
            {
                // Labels are localized when the list is built, not when an entry is clicked.
                commandItems.Add(new ContextMenuCommandItem("_powerCalcResultNormal",
                    ElsLocalizationDictionary.PowerResultNormalMode.GetLocalizedString(),
                    OnShowPowerCalcResultNormal));

                commandItems.Add(new ContextMenuCommandItem("_powerCalcResultEmergency",
                    ElsLocalizationDictionary.PowerResultEmergencyMode.GetLocalizedString(),
                    OnShowPowerCalcResultEmergency));
            }
            else
            {
                // Without section data the single report entry opens the emergency-mode report.
                commandItems.Add(new ContextMenuCommandItem("_powerCalcResult",
                    ElsLocalizationDictionary.PowerCalcResult.GetLocalizedString(),
                    OnShowPowerCalcResultEmergency));
            }

            return commandItems;
        }

        /// <summary>
        /// The click arguments are ignored; only the mode passed to the service tells the two
        /// reports apart.
        /// </summary>
        private void OnShowPowerCalcResultEmergency(MenuItemClickEventArgs eventArgs)
        {
            _fiderService.ShowPwReport(_fider, ElPowerCalculator.CalcMode.Emergency);
        }

        /// <summary>
        /// Same as the emergency handler but with the normal calculation mode.
        /// </summary>
        private void OnShowPowerCalcResultNormal(MenuItemClickEventArgs eventArgs)
        {
            _fiderService.ShowPwReport(_fider, ElPowerCalculator.CalcMode.Normal);
        }

    }
}
