/*
 * Places equipment objects on the drawing while a floating property page shows their options, and
 * returns the nodes placed. A public call or a plan-pick request chooses a type. GetOptions maps
 * that type to a cached options view model built from its OptionsTypeAttribute. InstallProcess
 * shows the page, locks the document and places nodes repeatedly, giving each defaults and
 * processor changes before saving it. When InstanceOnPlanSelection sets the shared
 * _isPlanSelection flag during placement, the finished session is followed by picking an existing
 * object and starting a new session with that object's type and data.
 */
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Interop;
using Prisarix.Acad.Events;
using Prisarix.Acad.Ifaces;
using System.Windows;
using Prisarix.Acad.Localization;
using Prisarix.Utils;

namespace Prisarix.Acad.FloatingPropertyPage
{
    [Component]
    public sealed class EquipmentSetterService : IEquipmentSetterService
    {
        /// <summary>
        /// Set by InstanceOnPlanSelection while a session runs. It is read after the placement loop
        /// and cleared in InstallProcess's finally block, so each request affects one session.
        /// </summary>
        private bool _isPlanSelection;
        /// <summary>
        /// Holds one options view model per equipment type and reuses it across sessions, so values
        /// edited in the page carry over to the next install of that type. A null value is stored
        /// when the attribute's options type is not a FloatingPropertyPageViewModel. Types without
        /// the attribute get no entry and are examined again on each call.
        /// </summary>
        private readonly Dictionary<Type, FloatingPropertyPageViewModel> _optionsTypeDic = new Dictionary<Type, FloatingPropertyPageViewModel>();
        private readonly IUgoObjectInstaller _ugoObjectInstaller;
        private readonly IObjectCreatorNotifier _objectCreatorNotifier;
        private readonly IEngProjectService _engProjectService;
        private readonly IDocumentLocker _documentLocker;
        private readonly ICwCadDrawManager _cwCadDrawManager;
        private readonly IScaledSelectionService _acadServicesScaledSelection;
        private readonly IWoUgoManager _woUgoManager;
        private readonly IAcadNetFactory _acadNetFactory;
        private readonly IObjectDefaultDataSetterContainer _defaultDataSetter;
        private readonly ICwCadSelectionManager _cwCadSelectionManager;

        public EquipmentSetterService(IUgoObjectInstaller ugoObjectInstaller, IObjectCreatorNotifier objectCreatorNotifier, IEngProjectService engProjectService,
            IDocumentLocker documentLocker, ICwCadDrawManager cwCadDrawManager, IScaledSelectionService acadServicesScaledSelection, IWoUgoManager woUgoManager, 
            IAcadNetFactory acadNetFactory, IObjectDefaultDataSetterContainer defaultDataSetter, ICwCadSelectionManager cwCadSelectionManager)
        {
            Guard.ThrowIf.Argument.IsNull(cwCadSelectionManager);
            Guard.ThrowIf.Argument.IsNull(defaultDataSetter);
            Guard.ThrowIf.Argument.IsNull(ugoObjectInstaller);
            Guard.ThrowIf.Argument.IsNull(objectCreatorNotifier);
            Guard.ThrowIf.Argument.IsNull(engProjectService);
            Guard.ThrowIf.Argument.IsNull(documentLocker);
            Guard.ThrowIf.Argument.IsNull(cwCadDrawManager);
            Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection);
            Guard.ThrowIf.Argument.IsNull(woUgoManager);
            Guard.ThrowIf.Argument.IsNull(acadNetFactory);
            _ugoObjectInstaller = ugoObjectInstaller;
            _objectCreatorNotifier = objectCreatorNotifier;
            _engProjectService = engProjectService;
            _documentLocker = documentLocker;
            _cwCadDrawManager = cwCadDrawManager;
            _acadServicesScaledSelection = acadServicesScaledSelection;
            _woUgoManager = woUgoManager;
            _acadNetFactory = acadNetFactory;
            _defaultDataSetter = defaultDataSetter;
            _cwCadSelectionManager = cwCadSelectionManager;
        }

        /// <summary>
        /// Starts a session for the given type on a new net. Returns an empty list, with no page
        /// shown, when the type has no usable options.
        /// </summary>
        public List<IAcadNode> CreateFloatingPageAndInstall(WoUgoData ugoData, Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type);
            var options = GetOptions(type);
            var net = _acadNetFactory.NewNet();

            return CreateFloatingPageAndInstall(net, ugoData, type, options);
        }

        /// <summary>
        /// Asks the user to pick an entity, and an empty pick returns an empty list. If the picked
        /// node implements ISetWithOptions, its own type and its WoUgo data replace the arguments,
        /// so the new session places objects like the picked one.
        /// </summary>
        private List<IAcadNode> SelectObjectAndLoadOptions(WoUgoData ugoData, Type type)
        {
            _isPlanSelection = false;
            var gl = _acadServicesScaledSelection.SelectEntity("\n" + CadToolwareLocalizationDictionary.ВыберитеОбъект_.GetLocalizedString());
            if (gl.IsNull)
                return new();
            var net = _acadNetFactory.NewNet();
            var node = net.OpenObject(gl) as IAcadNode;

            Guard.ThrowIf.Variable.IsNull(node);

            if (node is ISetWithOptions)
            {
                type = node.GetType();

                _woUgoManager.GetWoUgoData(node.AcId, out ugoData);
            }

            var options = GetOptions(type);

            switch (options)
            {
                // An options model that processes equipment first copies its values from the
                // picked node, so the page opens showing them.
                case IEquipmentProcessor proc:
                    proc.SetFromEquipment(node);
                    break;
            }

            return CreateFloatingPageAndInstall(net, ugoData, type, options);
        }

        private List<IAcadNode> CreateFloatingPageAndInstall(IAcadNet net, WoUgoData ugoData, Type type, FloatingPropertyPageViewModel options)
        {
            if (options is null)
                return new();

            var floatingWnd = new FloatingPropertyPage(options, _engProjectService);

            // Owning the page by the CAD window handle ties the page to that window instead of
            // leaving it a free-standing top-level window.
            new WindowInteropHelper(floatingWnd).Owner = _engProjectService.GetCadWindowHandle();

            return InstallProcess(net, ugoData, type, options as IEquipmentProcessor, floatingWnd);
        }

        private List<IAcadNode> InstallProcess(IAcadNet net, WoUgoData ugoData, Type type, IEquipmentProcessor equipmentProcessor, Window floatingWnd)
        {
            try
            {
                floatingWnd.Show();

                // The document stays locked for the whole placement loop. Because unlocking is in
                // finally, it is released even if placement or saving throws.
                _documentLocker.LockCurrentDocument();

                var resultList = new List<IAcadNode>();

                _ugoObjectInstaller.CheckForcedModifierBehavior(ugoData);

                // Each pass places one object, and a null node ends the session. Each node gets
                // default data, then processor changes, before it is saved and redrawn, so the
                // processor sees the defaults and can override them.
                while (true)
                {
                    var node = _ugoObjectInstaller.SetWoOnPlan(net, ugoData);

                    if (node is null)
                        break;

                    resultList.Add(node);

                    _defaultDataSetter.SetDefaultDataToObject(node);

                    // equipmentProcessor is null when the options do not implement
                    // IEquipmentProcessor, so processing is then skipped.
                    equipmentProcessor?.ProcessEquipment(node);

                    node.Save();

                    node.UpdateView(false);
                }

                // Listeners are notified once per session with all placed nodes, not once per
                // node. A session that placed nothing still raises the notification, with an empty
                // list.
                _objectCreatorNotifier.InvokeObjectsCreated(resultList.OfType<IAcadObject>().ToList(), ObjectCreationMode.Default);

                _cwCadDrawManager.ResetElementJigOperationType();

                floatingWnd.Close();

                // Picking runs after the page is closed but before the finally block. The nested
                // session therefore locks and unlocks inside this one, and its nodes are appended
                // to this session's result.
                if (_isPlanSelection)

                    resultList.AddRange(SelectObjectAndLoadOptions(ugoData, type));

                return resultList;
            }

            finally
            {
                _isPlanSelection = false;

                _documentLocker.UnlockCurrentDocument();
            }
        }

        /// <summary>
        /// Handler for a property grid button. The first request in a session sets the flag, gives
        /// activation back to the CAD window and breaks pending user input. Repeated clicks are
        /// ignored until InstallProcess clears the flag.
        /// </summary>
        public void InstanceOnPlanSelection(object sender, PropertyGridButtonEventArg propertyGridButtonEventArg)
        {
            if (_isPlanSelection) return;

            _isPlanSelection = true;

            CadWindowHelper.ActivateCadWindow(_engProjectService);

            _cwCadSelectionManager.BreakUserInput();
        }

        /// <summary>
        /// Loads lazily: a type is examined on its first request. A type with no entry yields null
        /// from GetValueOrDefault.
        /// </summary>
        private FloatingPropertyPageViewModel GetOptions(Type type)
        {
            if (!_optionsTypeDic.ContainsKey(type))
                LoadOptions(type);

            return _optionsTypeDic.GetValueOrDefault(type);
        }

        private void LoadOptions(Type type)
        {
            // Only the first OptionsTypeAttribute found, inherited ones included, is used. The
            // options type is created through Activator.CreateInstance with no arguments, and a
            // processor is told the equipment type once, when it is created.
            var typeAttributes = type.GetCustomAttributes(typeof(OptionsTypeAttribute), true);

            if (typeAttributes.Length == 0) return;

            if (!(typeAttributes[0] is OptionsTypeAttribute optionsTypeAttribute)) return;

            var options = Activator.CreateInstance(optionsTypeAttribute.OptionsType);

            if(options is IEquipmentProcessor equipmentProcessor)
                equipmentProcessor.SetFromType(type);

            _optionsTypeDic.Add(type, options as FloatingPropertyPageViewModel);
        }
    }
}
