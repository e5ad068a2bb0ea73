/*
 * Runs an interactive dialog loop that assigns cable groups to cable-carrying trace objects in a
 * loaded net, either by hand or by shortest-path auto-routing. GroupBuildCommand loads the net
 * once and splits its objects into devices and traces with CreateDevices. It then reopens the
 * modal form after each action: the form's DlgResult picks the handler in ProcessState, and the
 * loop ends only on BREAK. Manual handlers let the user pick objects in the drawing and route, ban
 * or unroute the group on them through IObjectGroupEditor, while AutoBuild sorts slaves by cable
 * master and routes them along Dijkstra ways. Handlers that highlight reset the shared highlight
 * service when they finish, and the wizard keeps the selected device, master item and collapsed
 * tree items between commands.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Project;
using Prisarix.Common.Nets;
using Prisarix.Electrica;
using Prisarix.Electrica.GUI;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.ObjectLib.WireCommon.Traces.Trace.SegmentSelection;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.GroupRouter
{
    using CaeFider = Prisarix.CAE.CaeFider;

    /// <summary>
    /// State persists across GroupBuildCommand calls on one instance: the re-entrancy flag, the
    /// last master item, the selected device and the collapsed tree items; ResetWizard clears only
    /// the two ids.
    /// </summary>
    [ComponentAttribute]
    public sealed class GroupBuilderWizard : CwComponent, IGroupBuilderWizard
    {
        /// <summary>
        /// Collects ids of slaves queued by AutoBuildGroup, which MarkRouted removes once they are
        /// routed; whatever remains after a run is reported by ShowResultInfo.
        /// </summary>
        private sealed class GroupBuilderResultInfo
        {
            /// <summary>
            /// List.Remove drops only the first matching id, so an id added for two groups stays
            /// listed until MarkRouted has removed it twice.
            /// </summary>
            public List<GlobalId> NotRoutedSlaves { get; } = new List<GlobalId>();
        }

        /// <summary>
        /// Pairs a route start object with the slave objects that must be reached from it;
        /// AutoBuildGroup makes one record for the group's own node owner and one per distinct
        /// cable master.
        /// </summary>
        private sealed class AutoTraceRecord
        {
            public AutoTraceRecord(IAcadObject masterObj)
            {
                // A null master is rejected here because RouteGroupRecords reads
                // MasterObj.MainAcadNodeOwner without a check.
                Guard.ThrowIf.Argument.IsNull(masterObj, "masterObj");
                MasterObj = masterObj;
            }

            public IAcadObject MasterObj { get; }

            /// <summary>
            /// Filled after construction; a record left empty is skipped by RouteGroupRecords.
            /// </summary>
            public List<IAcadObject> SlaveObjectList { get; } = new List<IAcadObject>();
        }


        /// <summary>
        /// Set for the whole run of GroupBuildCommand, so a second call while the dialog loop is
        /// active only shows a warning; it is cleared in finally so an exception does not leave the
        /// wizard locked.
        /// </summary>
        private bool _opened;
        private readonly ICaeObjectHighlightService _caeObjectHighlightService;
        private readonly IAcadNetService _acadNetService;
        private readonly IDialogStack _dialogStack;
        private readonly IAcadHighlightManager _acadServicesHighlightService;
        private readonly IScaledSelectionService _acadServicesScaledSelection;
        private readonly IAcadNetFactory _netFactory;
        private readonly IMessageBox _messageBox;
        private readonly ICursor _cursor;
        private readonly ICableLayingService _cableLayingService;
        private readonly IObjectGroupEditor _objectGroupEditor;
        private readonly ITraceTargetSelector _traceTargetSelector;

        /// <summary>
        /// Tree nodes the user collapsed, read back from the form after each dialog and restored
        /// before the next one, also across commands.
        /// </summary>
        IReadOnlyList<string> CollapsedItems { get; set; } = new List<string>();

        /// <summary>
        /// Id of the tree item selected in the last dialog; GetMasterObject turns it back into an
        /// object and clears it when that object is gone.
        /// </summary>
        private GlobalId _masterId;


        public GroupBuilderWizard(
            [NotNull] ICaeObjectHighlightService caeObjectHighlightService,
            [NotNull] IAcadNetService acadNetService,
            [NotNull] IDialogStack dialogStack,
            [NotNull] IAcadHighlightManager acadServicesHighlightService,
            [NotNull] IScaledSelectionService acadServicesScaledSelection,
            [NotNull] IAcadNetFactory netFactory,
            [NotNull] IMessageBox messageBox,
            [NotNull] ICursor cursor,
            [NotNull] ICableLayingService cableLayingService,
            [NotNull] IObjectGroupEditor objectGroupEditor,
            [NotNull] ITraceTargetSelector traceTargetSelector)
        {
            // All eleven services are required; a null argument throws here before any field is
            // stored.
            Guard.ThrowIf.Argument.IsNull(cursor, "cursor");
            Guard.ThrowIf.Argument.IsNull(messageBox, "messageBox");
            Guard.ThrowIf.Argument.IsNull(netFactory, "netFactory");
            Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, "acadServicesScaledSelection");
            Guard.ThrowIf.Argument.IsNull(caeObjectHighlightService, "caeObjectHighlightService");
            Guard.ThrowIf.Argument.IsNull(acadNetService, "acadNetService");
            Guard.ThrowIf.Argument.IsNull(dialogStack, "dialogStack");
            Guard.ThrowIf.Argument.IsNull(acadServicesHighlightService, "acadServicesHighlightService");
            Guard.ThrowIf.Argument.IsNull(cableLayingService, "cableLayingService");
            Guard.ThrowIf.Argument.IsNull(objectGroupEditor, "objectGroupEditor");
            Guard.ThrowIf.Argument.IsNull(traceTargetSelector, "traceTargetSelector");
            _caeObjectHighlightService = caeObjectHighlightService;
            _acadNetService = acadNetService;
            _dialogStack = dialogStack;
            _acadServicesHighlightService = acadServicesHighlightService;
            _acadServicesScaledSelection = acadServicesScaledSelection;
            _netFactory = netFactory;
            _messageBox = messageBox;
            _cursor = cursor;
            _cableLayingService = cableLayingService;
            _objectGroupEditor = objectGroupEditor;
            _traceTargetSelector = traceTargetSelector;
        }

        /// <summary>
        /// Device chosen in the form, written back when the dialog loop ends and handed to the form
        /// again on the next command.
        /// </summary>
        public GlobalId SelectedDeviceId { get; set; }

        public void GroupBuildCommand()
        {
            if (_opened)
            {
                _messageBox.Show(
                    LocalizationManagerExtension.GetLocalizedString(
                        WireCommonLocalizationDictionary.WINDOW_ALREADY_OPENED_WARNING),
                    PlatformLocalizationDictionary.WARNING_TITLE);
                return;
            }

            try
            {
                _opened = true;
                // The net is loaded and its shortest-path algorithm initialized once per command,
                // so every action in the loop, including repeated auto-builds, works on the same
                // net instance.
                IAcadNet acadNet = _netFactory.NewNet();
                acadNet.Load();
                acadNet.DijkstraAlgorithm.Initialize();
                List<IAcadObject> traceObjectList = new List<IAcadObject>();
                List<IAcadObject> deviceList = new List<IAcadObject>();
                // Both lists are filled only here and not refreshed inside the loop, so objects
                // added to the drawing during the session appear only on the next command.
                CreateDevices(acadNet, traceObjectList, deviceList);
                using (GroupBuildForm form = new GroupBuildForm())
                {
                    do
                    {
                        // Looked up again on every pass, so a master removed by the previous
                        // action arrives as null rather than as a dead object.
                        IAcadObject masterObj = GetMasterObject(acadNet);

                        form.SetData(deviceList, SelectedDeviceId, masterObj);
                        form.SetCollapsedItems(CollapsedItems);

                        // Cleared before showing, so closing the form without choosing an action
                        // leaves NONE, which matches no case in ProcessState and just reopens the
                        // dialog.
                        form.DlgResult = GroupBuildForm.Results.NONE;
                        form.ShowDialogOnOwner(_dialogStack);

                        // Runs after ShowDialogOnOwner returns, so handlers that prompt for picks
                        // in the drawing do so outside the form's call.
                        ProcessState(form, acadNet, traceObjectList, deviceList, form.SelectedTreeObj);

                        // Read after the action, so the next pass reopens the same item as master.
                        _masterId = form.GetSelectedItem();
                        CollapsedItems = form.GetCollapsedItems();

                    } while (form.DlgResult != GroupBuildForm.Results.BREAK);

                    // Only the shell id from the final pass is kept; earlier passes do not update
                    // SelectedDeviceId.
                    SelectedDeviceId = form.SelectedShellId;
                }
            }
            finally
            {
                _opened = false;
            }
        }

        /// <summary>
        /// Returns null when no master was chosen, or when the stored id no longer opens to a live
        /// object; in those last two cases the id is cleared so later passes skip the lookup.
        /// </summary>
        private IAcadObject? GetMasterObject(IAcadNet net)
        {
            if (_masterId.IsNull)
            {
                return null;
            }

            IAcadObject? masterObj = net.OpenObject(_masterId);

            if (masterObj == null)
            {
                _masterId = new GlobalId();
                return null;
            }

            if (!masterObj.IsObjectAlive)
            {
                _masterId = new GlobalId();
                return null;
            }

            return masterObj;
        }

        /// <summary>
        /// Both remembered ids are cleared so the next command opens with no device or master
        /// selected; collapsed tree items are kept.
        /// </summary>
        public void ResetWizard()
        {
            SelectedDeviceId = new GlobalId();
            _masterId = new GlobalId();
        }


        /// <summary>
        /// Dispatches on the result the form closed with. selectedTreeObj is the form's tree
        /// selection, usually a single object; AutoBuild and RemoveAllTraces also accept a list of
        /// all devices.
        /// </summary>
        private void ProcessState(
            [NotNull] GroupBuildForm form,
            [NotNull] IAcadNet acadNet,
            [NotNull] List<IAcadObject> traceObjectList,
            [NotNull] List<IAcadObject> deviceList,
            [CanBeNull] object selectedTreeObj)
        {
            switch (form.DlgResult)
            {
                case GroupBuildForm.Results.SELECT_DEVICE:
                    SelectDevice(form, deviceList);
                    break;
                case GroupBuildForm.Results.BUILD_TRACE:
                    // Routing and banning share one interactive loop; the flag chooses which
                    // editor call each pick makes.
                    BuildGroupInCanal(acadNet, traceObjectList, selectedTreeObj as IAcadObject, false);
                    break;
                case GroupBuildForm.Results.BAN_TRACE:
                    BuildGroupInCanal(acadNet, traceObjectList, selectedTreeObj as IAcadObject, true);
                    break;
                case GroupBuildForm.Results.REMOVE_TRACE:
                    RemoveGroup(acadNet, traceObjectList, selectedTreeObj as IAcadObject);
                    break;
                case GroupBuildForm.Results.AUTO_BUILD_TRACE:
                    AutoBuild(form.DeleteGroupBeforeBuild, acadNet, traceObjectList, selectedTreeObj);
                    break;
                case GroupBuildForm.Results.REMOVE_ALL:
                    RemoveAllTraces(traceObjectList, selectedTreeObj);
                    break;
            }
        }

        /// <summary>
        /// Prompts for one pick and selects in the form every device whose AcId equals it; a
        /// cancelled pick or a non-device object changes nothing.
        /// </summary>
        private void SelectDevice(GroupBuildForm form, IEnumerable<IAcadObject> deviceList)
        {
            GlobalId selectedId = _acadServicesScaledSelection.SelectWo(
                "\n" + LocalizationManagerExtension.GetLocalizedString(
                    WireCommonLocalizationDictionary.SELECT_DEVICE_CABLE));
            if (selectedId.IsNull)
            {
                return;
            }

            foreach (IAcadObject acadObject in deviceList)
            {
                if (acadObject.AcId == selectedId)
                {
                    form.SelectDevice(acadObject);
                }
            }
        }

        private void BuildGroupInCanal(
            IAcadNet acadNet,
            List<IAcadObject> traceObjectList,
            [CanBeNull] IAcadObject selectedTreeObj,
            bool banGroupMode)
        {
            // Only a single group can be edited by hand; boards, lists and null selections return
            // without prompting.
            if (selectedTreeObj is not CaeFider group)
            {
                return;
            }

            GroupBuilderResultInfo resultInfo = new GroupBuilderResultInfo();

            // Shows the current state before the first pick: the group owner as main, its routed
            // and banned traces, and the devices of its slaves as friends.
            HighlightCanals(group, traceObjectList);
            HighLightConnectedGroups(group);

            // Repeats picks until the user cancels or picks an id that does not open; each pick is
            // applied and highlighted at once.
            while (true)
            {
                GlobalId selectedId = _acadServicesScaledSelection.SelectWo(
                    "\n" + LocalizationManagerExtension.GetLocalizedString(
                        WireCommonLocalizationDictionary.SELECT_CABLE_LINE));
                if (selectedId.IsNull)
                {
                    break;
                }

                IAcadObject? selectedObject = acadNet.OpenObject(selectedId);
                if (selectedObject == null)
                {
                    break;
                }

                // Objects that cannot carry cable are reported on the console and the loop asks
                // again instead of ending, unlike RemoveGroup, which stops on such a pick.
                if (!_cableLayingService.IsAllowInstallCable(selectedObject))
                {
                    _acadServicesHighlightService.AcadConsolePrint(
                        LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.NEGATIVE_TRACE_TYPE_ON_TRACE) + " " + selectedObject.TitleName);
                    continue;
                }

                if (banGroupMode)
                {
                    // For a segmented trace the user chooses among segments not yet banned for the
                    // group; other traces are handled as a whole. BanRemovingRoute reports whether
                    // anything changed, and the highlight is refreshed only then.
                    if (TrySelectTarget(selectedObject, segment => !_objectGroupEditor.IsSegmentBanned(segment, group), out IAcadObject? target))
                    {
                        if (_objectGroupEditor.BanRemovingRoute(selectedObject, target, group))
                        {
                            UpdateHighlight(selectedObject, group);
                        }
                    }
                }
                else
                {
                    // Routing always applies to the whole picked object, never to a segment, so no
                    // target selection is offered in this mode.
                    if (_objectGroupEditor.RouteRemovingAllBans(selectedObject, group))
                    {
                        MarkRouted(selectedObject, resultInfo);
                    }
                }
            }

            // Clears every mark set during the session.
            _caeObjectHighlightService.Reset();
        }

        /// <summary>
        /// Marks the group owner as main and each trace by its state for the group. IsRouted is
        /// tested first, so an object reported as both routed and banned shows as routed, and
        /// objects with neither state stay unmarked.
        /// </summary>
        private void HighlightCanals(ICaeFider group, IEnumerable<IAcadObject> traceObjectList)
        {
            _caeObjectHighlightService.AddMainObject(group.MainOwner.AcId);
            foreach (IAcadObject acadObject in traceObjectList)
            {
                if (_objectGroupEditor.IsRouted(acadObject, group))
                {
                    _caeObjectHighlightService.AddTrueObject(acadObject.AcId);
                }
                else if (_objectGroupEditor.IsBanned(acadObject, group))
                {
                    _caeObjectHighlightService.AddWrongObject(acadObject.AcId);
                }
            }
        }

        private void HighLightConnectedGroups(IPort group)
        {
            // Only slaves whose main node owner is an AcadNode are shown; others are skipped
            // silently.
            foreach (IPortSlave portSlave in group.Slaves)
            {
                if (portSlave.MainAcadNodeOwner is AcadNode myMainAcadNodeOwner)
                {
                    _caeObjectHighlightService.AddFriendObject(myMainAcadNodeOwner.AcId);
                }
            }
        }

        /// <summary>
        /// Interactive removal for one group: each pick is passed to
        /// RemoveSegmentBanOrRouteAndAllBans with the chosen target.
        /// </summary>
        private void RemoveGroup(
            IAcadNet acadNet,
            List<IAcadObject> traceObjectList,
            IAcadObject selectedTreeObj)
        {
            if (selectedTreeObj is not CaeFider group)
            {
                return;
            }

            HighlightCanals(group, traceObjectList);

            while (true)
            {
                GlobalId selectedId = _acadServicesScaledSelection.SelectWo(
                    "\n" + LocalizationManagerExtension.GetLocalizedString(
                        WireCommonLocalizationDictionary.SELECT_CABLE_LINE));
                if (selectedId.IsNull)
                {
                    break;
                }

                IAcadObject? selectedObject = acadNet.OpenObject(selectedId);
                // Unlike BuildGroupInCanal, a pick that does not open or cannot carry cable ends
                // the whole loop.
                if (selectedObject == null || !_cableLayingService.IsAllowInstallCable(selectedObject))
                {
                    break;
                }

                // The predicate offers only segments already banned for the group; a false result
                // skips the pick and prompts again.
                if (TrySelectTarget(selectedObject, segment => _objectGroupEditor.IsSegmentBanned(segment, group), out IAcadObject? target))
                {
                    if (_objectGroupEditor.RemoveSegmentBanOrRouteAndAllBans(selectedObject, target, group))
                    {
                        UpdateHighlight(selectedObject, group);
                    }
                }
            }

            // Resets the highlight together with a response message, unlike the plain Reset used
            // after manual routing.
            _caeObjectHighlightService.ResetWithResponse(
                LocalizationManagerExtension.GetLocalizedString(
                    WireCommonLocalizationDictionary.GROUP_TRACE_REMOVED_FROM_CABLE_LINE));
        }

        /// <summary>
        /// Refreshes one object's mark after an edit, using a simple mark when the object is
        /// neither routed nor banned for the group.
        /// </summary>
        private void UpdateHighlight(IAcadObject obj, ICaeFider group)
        {
            if (_objectGroupEditor.IsRouted(obj, group))
            {
                _caeObjectHighlightService.AddTrueObject(obj.AcId);
            }
            else if (_objectGroupEditor.IsBanned(obj, group))
            {
                _caeObjectHighlightService.AddWrongObject(obj.AcId);
            }
            else
            {
                _caeObjectHighlightService.AddSimpleObject(obj.AcId);
            }
        }

        /// <summary>
        /// Decides what an edit applies to. Objects that are not IScsWireTraceSegment always target
        /// themselves and return true. Segmented traces ask the selector, which gets isAvailable to
        /// filter the offered segments; when it yields nothing the method returns false and the
        /// caller skips the edit.
        /// </summary>
        private bool TrySelectTarget(
            IAcadObject traceObject, Predicate<ScsVerticalStructSegment> isAvailable,
            [NotNullWhen(true)] out IAcadObject? target)
        {
            if (traceObject is not IScsWireTraceSegment segmentTrace)
            {
                target = traceObject;
                return true;
            }

            if (_traceTargetSelector.TrySelectSegmentOrWholeObject(
                    segmentTrace, isAvailable,
                    out var segment))
            {
                target = segment;
                return true;
            }

            target = null;
            return false;
        }

        /// <summary>
        /// Routes the group on one object and, only when the editor reports a change, marks it as
        /// routed and drops it from the not-routed list.
        /// </summary>
        private void AddGroupToObject(ICaeFider group, IAcadObject obj, GroupBuilderResultInfo resultInfo)
        {
            if (_objectGroupEditor.RouteRemovingObjectBan(obj, group))
            {
                MarkRouted(obj, resultInfo);
            }
        }

        /// <summary>
        /// Besides the object itself, every item in its main owner's complex content is marked and
        /// removed from NotRoutedSlaves, so routing one part of a complex counts for all of its
        /// parts.
        /// </summary>
        private void MarkRouted(IAcadObject obj, GroupBuilderResultInfo resultInfo)
        {
            _caeObjectHighlightService.AddTrueObject(obj.AcId);

            resultInfo.NotRoutedSlaves.Remove(obj.AcId);

            if (obj.MainOwner is AcadComplex acadComplex)
            {
                foreach (IAcadObject subObj in acadComplex.ContentList)
                {
                    // A null entry in the content list throws here rather than being skipped.
                    Guard.ThrowIf.Variable.IsNull(subObj, "subObj");
                    _caeObjectHighlightService.AddTrueObject(subObj.AcId);
                    resultInfo.NotRoutedSlaves.Remove(subObj.AcId);
                }
            }
        }

        /// <summary>
        /// selectedTreeObj is either the list of all devices or one device, and any other value
        /// does nothing. The finally block clears highlights even if an editor call throws.
        /// </summary>
        private void RemoveAllTraces(List<IAcadObject> traceObjectList, [CanBeNull] object selectedTreeObj)
        {
            try
            {
                if (selectedTreeObj is IReadOnlyList<IAcadObject> allDevices)
                {
                    RemoveAllTracesFromAllDevices(traceObjectList, allDevices);
                }
                else if (selectedTreeObj is IAcadObject selectedDevice)
                {
                    if (RemoveAllTracesForObject(traceObjectList, selectedDevice))
                    {
                        // The pause appears only when a group was processed, letting the user see
                        // the affected objects before Reset clears them.
                        _acadServicesHighlightService.WaitUserResponce(
                            LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.REMOVE_ALL_TRACES));
                    }
                }
            }
            finally
            {
                _caeObjectHighlightService.Reset();
            }
        }

        private void RemoveAllTracesFromAllDevices(List<IAcadObject> traceObjectList, IReadOnlyList<IAcadObject> allDevices)
        {
            // One pause for the whole list instead of one per device; it appears if at least one
            // device reported true.
            bool modified = false;

            foreach (var acadObject in allDevices)
            {
                if (RemoveAllTracesForObject(traceObjectList, acadObject))
                {
                    modified = true;
                }
            }

            if (modified)
            {
                _acadServicesHighlightService.WaitUserResponce(
                    LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.REMOVE_ALL_TRACES));
            }
        }

        /// <summary>
        /// Returns true when group routes were processed, not when a route was actually removed. A
        /// single CaeFider in manual wire trace mode is left untouched and returns false. A shell
        /// processes its non-manual fiders and returns true even if every fider is manual. Any
        /// other object returns false.
        /// </summary>
        private bool RemoveAllTracesForObject(List<IAcadObject> traceObjectList, [NotNull] IAcadObject selectedTreeObj)
        {
            if (selectedTreeObj is CaeFider caeFider)
            {
                CaeFider group = caeFider;
                if (caeFider.IsManualWireTraceMode)
                {
                    return false;
                }

                // Highlighting first shows the group's current routes; RemoveGroup then gives each
                // changed trace a simple mark.
                HighlightGroup(group, traceObjectList);

                RemoveGroup(group, traceObjectList);

                return true;
            }

            if (selectedTreeObj is IFidersShell caeFidersShell)
            {
                IReadOnlyList<ICaeFider> fiders = caeFidersShell.AllFiders;

                // All fiders are highlighted before any is removed, so the simple marks set by
                // removals are the last marks applied.
                foreach (ICaeFider fider in fiders)
                {
                    if (!fider.IsManualWireTraceMode)
                    {
                        HighlightGroup(fider, traceObjectList);
                    }
                }

                foreach (ICaeFider fider in fiders)
                {
                    if (!fider.IsManualWireTraceMode)
                    {
                        RemoveGroup(fider, traceObjectList);
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Calls RemoveRouteAndAllBans on every trace of the net for the group; traces the editor
        /// reports as changed get a simple mark.
        /// </summary>
        private void RemoveGroup(ICaeFider group, List<IAcadObject> traceObjectList)
        {
            foreach (IAcadObject acadObject in traceObjectList)
            {
                if (_objectGroupEditor.RemoveRouteAndAllBans(acadObject, group))
                {
                    _caeObjectHighlightService.AddSimpleObject(acadObject.AcId);
                }
            }
        }

        /// <summary>
        /// Same marking as the BuildGroupInCanal setup, but friends come from the ElFiderSlave
        /// entries in SlaveList rather than from the port's Slaves.
        /// </summary>
        private void HighlightGroup(ICaeFider group, List<IAcadObject> traceObjectList)
        {
            _caeObjectHighlightService.AddMainObject(group.MainOwner.AcId);
            foreach (AcadObjectRef slaveRef in group.SlaveList)
            {
                if (slaveRef.RefObject is ElFiderSlave elFiderSlave)
                {
                    _caeObjectHighlightService.AddFriendObject(elFiderSlave.MainOwner.AcId);
                }
            }

            HighlightCanals(group, traceObjectList);
        }

        /// <summary>
        /// One result object is shared by every group built in this call, so the final report
        /// covers all devices or boards processed.
        /// </summary>
        private void AutoBuild(
            bool deleteGroupBeforeBuild,
            IAcadNet acadNet,
            List<IAcadObject> traceObjectList,
            object? selectedTreeObj)
        {
            GroupBuilderResultInfo resultInfo = new GroupBuilderResultInfo();

            // The all-devices tree node arrives as a list, and each element goes through the same
            // dispatch as a single selection.
            if (selectedTreeObj is IReadOnlyList<IAcadObject> allDevices)
            {
                foreach (var acadObject in allDevices)
                {
                    AutoBuildSelectedObject(deleteGroupBeforeBuild, acadNet, traceObjectList, acadObject, resultInfo);
                }
            }
            else
            {
                //подсвечиваем перемычки в текущей группе
                if (selectedTreeObj is CaeFider group)
                {
                    HighlightBans(group, traceObjectList);
                }

                // A selection that is not an IAcadObject becomes null here and nothing is built,
                // but the report below still runs and, with an empty list, prints the all-routed
                // message.
                AutoBuildSelectedObject(deleteGroupBeforeBuild, acadNet, traceObjectList, selectedTreeObj as IAcadObject, resultInfo);
            }


            ShowResultInfo(resultInfo, acadNet);
        }

        /// <summary>
        /// Marks only banned traces; routed ones are marked later, as routing succeeds.
        /// </summary>
        private void HighlightBans(ICaeFider group, IEnumerable<IAcadObject> traceObjectList)
        {
            foreach (IAcadObject acadObject in traceObjectList)
            {
                if (_objectGroupEditor.IsBanned(acadObject, group))
                {
                    _caeObjectHighlightService.AddWrongObject(acadObject.AcId);
                }
            }
        }

        /// <summary>
        /// The order of checks matters: a CaeFider is built as one group, and an object
        /// implementing both shell interfaces takes the IFidersShell overload, which reads
        /// AllFiders rather than Fiders. Null and other objects are ignored.
        /// </summary>
        private void AutoBuildSelectedObject(
            bool deleteGroupBeforeBuild,
            IAcadNet acadNet,
            List<IAcadObject> traceObjectList,
            IAcadObject? selectedTreeObj,
            GroupBuilderResultInfo resultInfo)
        {
            if (selectedTreeObj is CaeFider caeFider)
            {
                AutoBuildGroup(deleteGroupBeforeBuild, caeFider, acadNet, traceObjectList, resultInfo);
                return;
            }

            if (selectedTreeObj is IFidersShell caeFidersShell)
            {
                AutoBuildBoard(deleteGroupBeforeBuild, caeFidersShell, acadNet, traceObjectList, resultInfo);
                return;
            }

            if (selectedTreeObj is ICaeSubFiderObjects caeSubFiderObjects)
            {
                AutoBuildBoard(deleteGroupBeforeBuild, caeSubFiderObjects, acadNet, traceObjectList, resultInfo);
                return;
            }
        }

        /// <summary>
        /// Joins the markings of unrouted slaves with commas: markings A, none and B give "A, B".
        /// Ids that no longer open, objects that are not labeled and null markings are left out of
        /// the text but still count, so the not-routed message can name fewer slaves than the list
        /// holds, or none.
        /// </summary>
        private void ShowResultInfo(GroupBuilderResultInfo resultInfo, IAcadNet net)
        {
            string notRoutedSlaves = string.Empty;

            foreach (GlobalId id in resultInfo.NotRoutedSlaves)
            {
                string? ss = (net.OpenObject(id) as ILabeledObject)?.Marking;
                if (ss != null)
                {
                    if (string.IsNullOrEmpty(notRoutedSlaves))
                    {
                        notRoutedSlaves = ss;
                    }
                    else
                    {
                        notRoutedSlaves = notRoutedSlaves + ", " + ss;
                    }
                }
            }

            if (resultInfo.NotRoutedSlaves.Count > 0)
            {
                _acadServicesHighlightService.AcadConsolePrint(
                    LocalizationManagerExtension.GetLocalizedString(
                        WireCommonLocalizationDictionary.NOT_ROUTED_CABLE_LINES_LIST) + ": " + notRoutedSlaves);
            }
            else
            {
                _acadServicesHighlightService.AcadConsolePrint(
                    LocalizationManagerExtension.GetLocalizedString(
                        WireCommonLocalizationDictionary.ALL_GROUPS_ROUTED));
            }

            // Waits for the user while the routing highlights are still visible, then clears them.
            _acadServicesHighlightService.WaitUserResponce(
                LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.REMOVE_ALL_TRACES));

            _caeObjectHighlightService.Reset();
        }

        /// <summary>
        /// Builds every non-manual fider of the shell under a wait cursor; the using block disposes
        /// the cursor token even if routing throws.
        /// </summary>
        private void AutoBuildBoard(
            bool deleteGroupBeforeBuild,
            IFidersShell fiderShell,
            IAcadNet acadNet,
            List<IAcadObject> traceObjectList,
            GroupBuilderResultInfo resultInfo)
        {
            using (IDisposable _ = _cursor.SetCursor(Prisarix.Utils.Cursors.Wait))
            {
                foreach (ICaeFider group in fiderShell.AllFiders)
                {
                    if (!group.IsManualWireTraceMode)
                    {
                        AutoBuildGroup(deleteGroupBeforeBuild, group, acadNet, traceObjectList, resultInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the IFidersShell overload but walks the Fiders of the sub-fider object.
        /// </summary>
        private void AutoBuildBoard(
            bool deleteGroupBeforeBuild,
            ICaeSubFiderObjects fiderShell,

            IAcadNet acadNet,
            List<IAcadObject> traceObjectList,
            GroupBuilderResultInfo resultInfo)
        {
            using (IDisposable _ = _cursor.SetCursor(Prisarix.Utils.Cursors.Wait))
            {
                foreach (ICaeFider group in fiderShell.Fiders)
                {
                    if (!group.IsManualWireTraceMode)
                    {
                        AutoBuildGroup(deleteGroupBeforeBuild, group, acadNet, traceObjectList, resultInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Sorts the slaves of one group by the start point they must be routed from, then routes
        /// them all. The first record starts at the group's own main node owner, and a slave whose
        /// parent has a cable slave with a master joins the record for that master, which is
        /// created on first sight. Example: slave S1 without a cable master and slaves S2 and S3
        /// both mastered by M give the records [owner: S1] and [M: S2, S3].
        /// </summary>
        private void AutoBuildGroup(
            bool deleteGroupBeforeBuild,
            ICaeFider group,
            IAcadNet acadNet,
            List<IAcadObject> traceObjectList,
            GroupBuilderResultInfo resultInfo)
        {
            // Optional clean start: RemoveRoute runs on every trace before any new routing, and
            // changed traces get a simple mark.
            if (deleteGroupBeforeBuild)
            {
                DeleteGroupFromTraces(group, traceObjectList);
            }

            List<AutoTraceRecord> allTraces = new List<AutoTraceRecord>();

            var mainAcadNodeOwner = group.MainAcadNodeOwner;
            Guard.ThrowIf.Variable.IsNull(mainAcadNodeOwner, "mainAcadNodeOwner");
            AutoTraceRecord autoTraceRecord = new AutoTraceRecord(mainAcadNodeOwner);
            allTraces.Add(autoTraceRecord);

            _caeObjectHighlightService.AddMainObject(group.MainOwner.AcId);
            foreach (AcadObjectRef slaveRef in group.SlaveList)
            {
                if (slaveRef.RefObject is ElFiderSlave elFiderSlave)
                {
                    IAcadObject fsMaster = elFiderSlave.ParentObject!;
                    Guard.ThrowIf.Variable.IsNull(fsMaster, "fsMaster");
                    ScsCableSlave cb = fsMaster.GetChild<ScsCableSlave>();

                    // A missing cable slave, or one without a master, means the slave is reached
                    // straight from the group owner.
                    if (cb?.Master == null)
                    {
                        autoTraceRecord.SlaveObjectList.Add(fsMaster.MainAcadNodeOwner);
                    }
                    else
                    {
                        bool masterFound = false;
                        // Linear search over the records built so far, matching MasterObj against
                        // the cable master.
                        foreach (AutoTraceRecord traceRecord in allTraces)
                        {
                            Guard.ThrowIf.Variable.IsNull(traceRecord, "traceRecord");
                            if (traceRecord.MasterObj == cb.Master)
                            {
                                traceRecord.SlaveObjectList.Add(fsMaster.MainAcadNodeOwner);
                                masterFound = true;
                                break;
                            }
                        }

                        if (!masterFound)
                        {
                            AutoTraceRecord newTraceRecord = new AutoTraceRecord(cb.Master);
                            newTraceRecord.SlaveObjectList.Add(fsMaster.MainAcadNodeOwner);
                            allTraces.Add(newTraceRecord);
                        }
                    }

                    _caeObjectHighlightService.AddFriendObject(elFiderSlave.MainAcadNodeOwner.AcId);

                    // Every slave counts as not routed until MarkRouted removes its id; the id
                    // added is that of elFiderSlave's main node owner.
                    resultInfo.NotRoutedSlaves.Add(elFiderSlave.MainAcadNodeOwner.AcId);
                }
            }

            RouteGroupRecords(group, allTraces, acadNet, resultInfo);
        }

        private void DeleteGroupFromTraces(ICaeFider group, List<IAcadObject> traceObjectList)
        {
            foreach (IAcadObject acadObject in traceObjectList)
            {
                if (_objectGroupEditor.RemoveRoute(acadObject, group))
                {
                    _caeObjectHighlightService.AddSimpleObject(acadObject.AcId);
                }
            }
        }

        /// <summary>
        /// One blocker filter is made per group and reused for every search; CurrentPort is the
        /// group as an IPort, or null when it is not one.
        /// </summary>
        private void RouteGroupRecords(
            ICaeFider group,
            List<AutoTraceRecord> traces,
            IAcadNet acadNet,
            GroupBuilderResultInfo groupBuilderResultInfo)
        {
            WireBlockerDijkstraFilter filter = new WireBlockerDijkstraFilter(acadNet, group);
            filter.CurrentPort = group as IPort;

            foreach (AutoTraceRecord traceRecord in traces)
            {
                // Records with no slaves, such as the owner record when every slave has a cable
                // master, need no search.
                if (traceRecord.SlaveObjectList.Count == 0)
                {
                    continue;
                }

                var mainAcadNodeOwner = traceRecord.MasterObj.MainAcadNodeOwner;

                // A search runs from each joint node of the master's owner, and every slave is
                // routed along the way found from each of them, so a slave reachable from two
                // joints gets both ways applied.
                foreach (INode node in mainAcadNodeOwner!.Nodes)
                {
                    if (node is IJointObject masterJoint)
                    {
                        DijkstraResult dr = acadNet.DijkstraAlgorithm.DoDijkstra(masterJoint, filter);
                        RouteGroup(group, dr, traceRecord, groupBuilderResultInfo);
                    }
                }
            }
        }

        private void RouteGroup(
            [NotNull] ICaeFider group,
            [NotNull] DijkstraResult result,
            [NotNull] AutoTraceRecord record,
            [NotNull] GroupBuilderResultInfo resultInfo)
        {
            // A slave is routed only when its main node owner is an IAcadObject, has a joint, and
            // the search reached that joint; otherwise nothing is routed for it and MarkRouted is
            // not called.
            foreach (IAcadObject slaveObject in record.SlaveObjectList)
            {
                if (slaveObject.MainAcadNodeOwner is IAcadObject mainObj)
                {
                    IJointObject? slaveJoint = GetMainObjectJoint(mainObj);
                    if (slaveJoint != null)
                    {
                        DijkstraShotestWay shotWay = result.GetWay(slaveJoint);
                        if (shotWay.IsExist())
                        {
                            AutoRouteGroup(group, shotWay, resultInfo);
                            // The end object itself is routed last, after every object on the way.
                            AddGroupToObject(group, mainObj, resultInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For objects other than verticals the net service finds the joint; a null result makes
        /// RouteGroup skip the slave.
        /// </summary>
        private IJointObject? GetMainObjectJoint([NotNull] IAcadObject mainObj)
        {
            if (mainObj is ITraceVertical verticalWire)
            {
                // Это костыль для столбов, в которых несколько трасс
                return verticalWire.Nodes.OfType<IJointObject>().FirstOrDefault();
            }

            return _acadNetService.GetMainObjectJoint(mainObj);
        }

        /// <summary>
        /// Routes the group on every object the way passes: for each bridge, the vertical traces at
        /// both end joints and the real trace behind its segment. Objects shared by neighbouring
        /// bridges are passed to the editor again, but MarkRouted runs only when the editor reports
        /// a change.
        /// </summary>
        private void AutoRouteGroup(
            ICaeFider group,
            DijkstraShotestWay way,
            GroupBuilderResultInfo resultInfo)
        {
            foreach (DijkstraTraceBridge bridge in way.bridges)
            {
                AddGroupToVerticalObject(group, bridge.FirstJoint as AcadJoint, resultInfo);
                AddGroupToVerticalObject(group, bridge.SecondJoint as AcadJoint, resultInfo);

                if (bridge.Segment is ITraceSegment segment)
                {
                    if (segment.RealTrace is IAcadObject tr)
                    {
                        AddGroupToObject(group, tr, resultInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Joints that are not AcadJoint arrive as null and are skipped, and ITraceVerticalObject
        /// instances are left out of routing here.
        /// </summary>
        private void AddGroupToVerticalObject(ICaeFider group, AcadJoint? acadJoint, GroupBuilderResultInfo resultInfo)
        {
            if (acadJoint != null)
            {
                var verticals = acadJoint.GetVerticalTraces()
                    .Where(vertical => !(vertical is ITraceVerticalObject));
                foreach (ITraceVertical vertical in verticals)
                {
                    // A null vertical throws here instead of being skipped.
                    Guard.ThrowIf.Variable.IsNull(vertical, "vertical");
                    AddGroupToObject(group, vertical, resultInfo);
                }
            }
        }

        /// <summary>
        /// Splits the net's object nodes into devices and traces, clearing both lists first so a
        /// repeated call does not duplicate entries.
        /// </summary>
        private void CreateDevices(
            IAcadNet acadNet,
            ICollection<IAcadObject> traceObjectList,
            ICollection<IAcadObject> deviceList)
        {
            deviceList.Clear();
            traceObjectList.Clear();

            foreach (IAcadObject acadObject in acadNet.Nodes.OfType<IAcadObject>())
            {
                // A shell is a device when it is not a sub-board and, if it is also a sub-fider
                // object, has at least one fider. Devices skip the trace test, while a shell that
                // fails the device test can still be listed as a trace if it can carry cable.
                if (acadObject is IFidersShell caeFidersShell)
                {
                    if ((caeFidersShell.IsSubBoard == false)
                        && (!(acadObject is ICaeSubFiderObjects caeSubFiderObjects) //SubFider
                        || caeSubFiderObjects.Fiders.Count > 0))
                    {
                        deviceList.Add(acadObject);
                        continue;
                    }
                }

                if (_cableLayingService.IsAllowInstallCable(acadObject))
                {
                    traceObjectList.Add(acadObject);
                }
            }
        }
    }
}
