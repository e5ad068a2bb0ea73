/*
 * Runs interactive placement of workplaces. AddWorkPlaces checks the symbol data, shows a floating
 * property page owned by the CAD window and runs the placement loop. The page is closed when the
 * loop ends. The loop shares _continueInput and _isPlanWpSelection with BreakUserInput and the
 * property-grid button handler InstanceOnPlanWpSelection. These can interrupt a pending pick, so
 * the loop either repeats it or first copies parameters from an existing workplace. Each placed
 * object is configured through the parameters setter, saved and returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.SCS.Db.DbWp;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.Studio.Forms;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.SCS.WorkPlaces
{
    [Component]
    public sealed class ScsWorkPlaceService : IScsWorkPlaceService
    {
        private readonly IUgoObjectInstaller _ugoObjectInstaller;
        private readonly ICaeObjectHighlightService _caeObjectHighlightService;
        private readonly IDatabaseProxyComponent _databaseProxyComponent;
        private readonly IEngProjectService _engProjectService;
        private readonly IScaledSelectionService _acadServicesScaledSelection;
        private readonly IMessageBox _messageBox;
        private readonly IAcadNetFactory _netFactory;
        private readonly ICwCadSelectionManager _cwCadSelectionManager;
        private readonly IScsWorkPlaceParametersSetter _workPlaceParametersSetter;
        /// <summary>
        /// Set by the property-grid button; it makes the next loop pass copy parameters from a
        /// picked workplace.
        /// </summary>
        private bool _isPlanWpSelection;
        /// <summary>
        /// Is false only while the loop waits for a pick. BreakUserInput acts only in that state.
        /// </summary>
        private bool _continueInput = true;

        public ScsWorkPlaceService(
            IUgoObjectInstaller ugoObjectInstaller,
            ICaeObjectHighlightService caeObjectHighlightService,
            IDatabaseProxyComponent
                databaseProxyComponent, IEngProjectService engProjectService,
            IScaledSelectionService acadServicesScaledSelection, IMessageBox messageBox,
            IAcadNetFactory netFactory, ICwCadSelectionManager cwCadSelectionManager,
            IScsWorkPlaceParametersSetter workPlaceParametersSetter)
        {
            Guard.ThrowIf.Argument.IsNull(workPlaceParametersSetter, nameof(workPlaceParametersSetter));
            Guard.ThrowIf.Argument.IsNull(cwCadSelectionManager, nameof(cwCadSelectionManager));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            Guard.ThrowIf.Argument.IsNull(ugoObjectInstaller, nameof(ugoObjectInstaller));
            Guard.ThrowIf.Argument.IsNull(caeObjectHighlightService, nameof(caeObjectHighlightService));
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
            Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, nameof(acadServicesScaledSelection));
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
            _ugoObjectInstaller = ugoObjectInstaller;
            _caeObjectHighlightService = caeObjectHighlightService;
            _databaseProxyComponent = databaseProxyComponent;
            _engProjectService = engProjectService;
            _acadServicesScaledSelection = acadServicesScaledSelection;
            _messageBox = messageBox;
            _netFactory = netFactory;
            _cwCadSelectionManager = cwCadSelectionManager;
            _workPlaceParametersSetter = workPlaceParametersSetter;
        }

        /// <summary>
        /// Builds a new list on each read from every data object of the kit type. An entry whose
        /// object is not a kit appears as null.
        /// </summary>
        public List<ScsWorkPlaceDbKit> WorkPlaceDbList
        {
            get
            {
                var res = new List<ScsWorkPlaceDbKit>();
                var dataSource = _databaseProxyComponent.GetDb(typeof(ScsWorkPlaceDbKit));
                var typedDataSource = dataSource.DataTypedSources[typeof(ScsWorkPlaceDbKit)];
                res.AddRange(typedDataSource.DataObjects.Select(dataObject => dataObject.Object as ScsWorkPlaceDbKit));
                return res;
            }
        }

        public List<IAcadNode> AddWorkPlaces(WoUgoData ugoData = default)
        {
            // A non-default ugoData replaces the stored symbol. Passing the default keeps the
            // symbol from the last call.
            if (!ugoData.Equals(default(WoUgoData)))
            {
                ScsWorkPlaceSettings.Instance.WorkPlaceUgo = ugoData;
            }

            // With no symbol known at all, an error message is shown and an empty list is
            // returned.
            if (ScsWorkPlaceSettings.Instance.WorkPlaceUgo.Equals(default(WoUgoData)))
            {
                _messageBox.Show(LocalizationManager.Localize<ObjectLibScsLocalizationDictionary>(ObjectLibScsLocalizationDictionary.Outlet),
                    PlatformLocalizationDictionary.message_box_window_title_error);
                return new List<IAcadNode>();
            }

            FloatingPropertyPage floatingWnd = new FloatingPropertyPage(ScsWorkPlaceSettings.Instance, _engProjectService);
            new System.Windows.Interop.WindowInteropHelper(floatingWnd).Owner = _engProjectService.GetCadWindowHandle();
            var net = _netFactory.NewNet();
            try
            {
                // The finally block closes the page even if the placement loop throws.
                floatingWnd.Show();
                return AddWorkPlacesInternal(net, ScsWorkPlaceSettings.Instance.SetFromWorkPlace, floatingWnd);
            }
            finally
            {
                floatingWnd.Close();
            }
        }

        /// <summary>
        /// Cancels the pending pick and sets _continueInput back to true. The installer call then
        /// returns, and the loop starts another pass instead of ending.
        /// </summary>
        public void BreakUserInput()
        {
            if (_continueInput) return;
            _cwCadSelectionManager.BreakUserInput();
            CadWindowHelper.ActivateCadWindow(_engProjectService);
            _continueInput = true;
        }

        public void InstanceOnPlanWpSelection(object sender, PropertyGridButtonEventArg propertyGridButtonEventArg)
        {
            _isPlanWpSelection = true;
            BreakUserInput();
        }

        /// <summary>
        /// Each pass clears both flags and asks the installer for new objects. If the pass places
        /// objects, it creates them and loops again. If it places none, it ends unless
        /// BreakUserInput ran meanwhile. Example: the user presses the plan button, so
        /// _isPlanWpSelection and _continueInput become true. SetParamsFromWp runs, the empty
        /// result hits continue, and the while condition is true, so the pick restarts.
        /// </summary>
        private List<IAcadNode> AddWorkPlacesInternal(IAcadNet net, Func<IAcadObject, bool> setFrom,
            FloatingPropertyPage floatingWnd)
        {
            var createdWorkPlaces = new List<IAcadNode>();
            try
            {
                do
                {
                    _continueInput = false;
                    _isPlanWpSelection = false;

                    var newObjs = _ugoObjectInstaller.SetUgoObject(net,
                        ScsWorkPlaceSettings.Instance.WorkPlaceUgo, new MultiplyInstallation(), false);

                    if (_isPlanWpSelection)
                    {
                        SetParamsFromWp(net, setFrom, floatingWnd);
                    }

                    if (newObjs.Count == 0)
                    {
                        continue;
                    }

                    _continueInput = true;
                    CreateNewWp(net, createdWorkPlaces, newObjs);
                    // Records the current settings as last used after each pass that placed
                    // objects.
                    LastUsedWpOptions.Instance.AddData(ScsWorkPlaceSettings.Instance.SetLastUsed);
                } while (_continueInput);

                return createdWorkPlaces;
            }
            finally
            {
                // Clears highlighting and resets _continueInput, so a later BreakUserInput outside
                // the loop does nothing.
                _caeObjectHighlightService.Reset();
                _continueInput = true;
            }
        }

        /// <summary>
        /// Asks the user to pick an object. If it opens, the setFrom delegate copies its parameters
        /// into the settings and the page is refreshed to show them. If nothing opens, nothing
        /// changes.
        /// </summary>
        private void SetParamsFromWp(IAcadNet net, Func<IAcadObject, bool> setFrom,
            FloatingPropertyPage floatingWnd)
        {
            var gid =
                _acadServicesScaledSelection.SelectWo(ObjectLibScsLocalizationDictionary.Select_workplace_to_define_parameters
                    .GetLocalizedString());
            var acadObject = net.OpenObject(gid);
            if (acadObject == null)
            {
                return;
            }

            setFrom(acadObject);
            floatingWnd.RefreshPropertyPage();
        }

        /// <summary>
        /// Opens each placed node as a workplace, applies the current settings to it, saves it and
        /// adds it to the caller's result list.
        /// </summary>
        private void CreateNewWp(IAcadNet net, ICollection<IAcadNode> createdWorkPlaces, List<IAcadNode> newObjs)
        {
            foreach (var acadNode in newObjs)
            {
                var gid = acadNode.AcId;
                var wp = net.OpenObject(gid) as ScsWorkPlace;
                _workPlaceParametersSetter.SetParameters(wp, ScsWorkPlaceSettings.Instance);
                wp.Save();
                createdWorkPlaces.Add(wp);
            }
        }
    }
}
