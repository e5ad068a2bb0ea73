/*
 * Copies pipe settings from one CAD object onto pipe sections the user picks. A floating property
 * page showing the current pipe settings is opened and owned by the CAD window. The picker service
 * reads parameters from the source object, and the page is refreshed to show them. The source is
 * then highlighted yellow while the user selects objects, and each selection that opens as a
 * TbTrace gets the picked data. The page is closed in a finally block on every way out, including
 * a cancelled selection and an exception.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.PipeSettings;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using System.Windows.Interop;
using IAcadObject = Prisarix.Acad.IAcadObject;

using FloatingPropertyPage = Prisarix.Acad.FloatingPropertyPage.FloatingPropertyPage;

namespace Prisarix.Heating.Nets.Module
{
    [Component]
    public sealed class HtTubeService : IHtTubeService
    {
        private readonly IPipeSettingsFactory _pipeSettingsFactory;
        private readonly ICaeObjectHighlightService _caeObjectHighlightService;
        private readonly IPipeSettingPickerHt _pipeSettingPickerHt;
        private readonly IEngProjectService _engProjectService;
        private readonly IScaledSelectionService _acadServicesScaledSelection;

        public HtTubeService(IPipeSettingsFactory pipeSettingsFactory, ICaeObjectHighlightService caeObjectHighlightService, IPipeSettingPickerHt pipeSettingPickerHt, IEngProjectService engProjectService, IScaledSelectionService acadServicesScaledSelection)
        {
            Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, nameof(acadServicesScaledSelection));
            Guard.ThrowIf.Argument.IsNull(pipeSettingsFactory, nameof(pipeSettingsFactory));
            Guard.ThrowIf.Argument.IsNull(caeObjectHighlightService, nameof(caeObjectHighlightService));
            Guard.ThrowIf.Argument.IsNull(pipeSettingPickerHt, nameof(pipeSettingPickerHt));
            _pipeSettingsFactory = pipeSettingsFactory;
            _caeObjectHighlightService = caeObjectHighlightService;
            _pipeSettingPickerHt = pipeSettingPickerHt;
            _engProjectService = engProjectService;
            _acadServicesScaledSelection = acadServicesScaledSelection;
        }

        /// <summary>
        /// Asks the factory on every access; here it is read once, when the page is built.
        /// </summary>
        private Prisarix.Piping.Common.Pipes.PipeSettings PipeSettings => _pipeSettingsFactory.GetCurrent();

        public void SetTraceSettingsFrom(IAcadObject acadObject)
        {
            var pageViewModel = new FloatingPropertyPage(PipeSettings, _engProjectService);
            var helper = new WindowInteropHelper(pageViewModel);
            // Sets the CAD main window as the owner of the WPF page through its native handle.
            helper.Owner = _engProjectService.GetCadWindowHandle();
            // This is the same picker instance as the field. The parameters it stores in
            // GetParamsFromObject are what SetDataToTrace writes later, so reading from the source
            // must come before the loop.
            var pickService = _pipeSettingPickerHt;
            pickService.GetParamsFromObject(acadObject);
            // The refresh comes after GetParamsFromObject so that the page shows the values just
            // taken from acadObject.
            pageViewModel.RefreshPropertyPage();
            pageViewModel.Show();
            try
            {
                var hInfo = new ConnectHighlightInfo();
                hInfo.YellowObjects.Add(acadObject.AcId);
                _caeObjectHighlightService.HighlightStructure(hInfo);
                var selectedGuids =
                    _acadServicesScaledSelection.SelectWoSet($"\n{LocalizationManagerExtension.GetLocalizedString(HtNetsLocalizationDictionary.УкажитеУчасткиТрубопровода)}");
                // A null selection returns at once, and the finally block still closes the page.
                if (selectedGuids == null)
                {
                    return;
                }

                foreach (var selectedGuid in selectedGuids)
                {
                    // Objects that are not TbTrace are skipped without any message, because the as
                    // cast yields null.
                    var newTrace = acadObject.Net.OpenObject(selectedGuid) as TbTrace;
                    if (newTrace != null)
                    {
                        _caeObjectHighlightService.AddTrueObject(selectedGuid);
                        pickService.SetDataToTrace(newTrace);
                    }
                }

                // Runs after every selected trace has been updated and passes a localized prompt
                // string to the highlight service.
                _caeObjectHighlightService.ResetWithResponse($"\n{LocalizationManagerExtension.GetLocalizedString(Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.ВыберитеУзел)}");
            }
            finally
            {
                pageViewModel.Close();
            }
        }
    }
}
