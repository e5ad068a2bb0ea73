/*
 * Builds, from a freshly loaded net, a list of feeder shells that are not sub-boards, a list of
 * trace objects, and a height-to-objects map. The map covers traces, vertical traces and vertical
 * cable objects. A wizard form then offers two modes: highlight the traces routed by a selected
 * shell's output feeders, or highlight every object at a chosen height. After highlighting, the
 * user's response is awaited. On success, the matching objects on the current paper become the CAD
 * selection and the wizard ends. Otherwise highlights are reset and the form reopens until it is
 * cancelled. _wizardOpened keeps a second wizard from starting while one is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Net;
using Prisarix.Acad.Properties;
using Prisarix.CAE;
using Prisarix.Cad.Impl;
using Prisarix.Common.Extensions;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.GroupRouter;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.Electrica.Module.ShowShellStructureService;

/// <summary>
/// Реализует функционал поиска трасс по высоте
/// </summary>
[Component]
public sealed class ElShowShellStructureService : IElShowShellStructureService
{
    /// <summary>
    /// Открыт ли мастер сервиса
    /// </summary>
    private bool _wizardOpened;

    /// <inheritdoc cref="IShellBusBuilder" />
    private readonly IShellBusBuilder _shellBusBuilder;

    /// <inheritdoc cref="ICaeObjectHighlightService" />
    private readonly ICaeObjectHighlightService _caeObjectHighlightService;

    /// <inheritdoc cref="IObjectGroupChecker" />
    private readonly IObjectGroupChecker _objectGroupChecker;

    /// <inheritdoc cref="IAcadHighlightManager" />
    private readonly IAcadHighlightManager _acadHighlightManager;

    /// <inheritdoc cref="ICwCadSelectionManager" />
    private readonly ICwCadSelectionManager _cwCadSelectionManager;

    /// <inheritdoc cref="IDialogStack" />
    private readonly IDialogStack _dialogStack;

    /// <inheritdoc cref="IAcadNetFactory" />
    private readonly IAcadNetFactory _netFactory;

    /// <inheritdoc cref="IWoFactory" />
    private readonly IWoFactory _woFactory;

    /// <inheritdoc cref="IAcadDBSetter" />
    private readonly IAcadDBSetter _acadDBSetter;

    /// <inheritdoc cref="IMessageBox" />
    private readonly IMessageBox _messageBox;

    public ElShowShellStructureService(IShellBusBuilder shellBusBuilder, ICaeObjectHighlightService caeObjectHighlightService, IObjectGroupChecker objectGroupChecker, IAcadHighlightManager acadHighlightManager, ICwCadSelectionManager cwCadSelectionManager, IDialogStack dialogStack, IAcadNetFactory netFactory, IWoFactory woFactory, IAcadDBSetter acadDBSetter, IMessageBox messageBox)
    {
        Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
        Guard.ThrowIf.Argument.IsNull(woFactory, nameof(woFactory));
        Guard.ThrowIf.Argument.IsNull(cwCadSelectionManager, nameof(cwCadSelectionManager));
        Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
        Guard.ThrowIf.Argument.IsNull(shellBusBuilder, nameof(shellBusBuilder));
        Guard.ThrowIf.Argument.IsNull(caeObjectHighlightService, nameof(caeObjectHighlightService));
        Guard.ThrowIf.Argument.IsNull(objectGroupChecker, nameof(objectGroupChecker));
        Guard.ThrowIf.Argument.IsNull(acadHighlightManager, nameof(acadHighlightManager));
        _shellBusBuilder = shellBusBuilder;
        _caeObjectHighlightService = caeObjectHighlightService;
        _objectGroupChecker = objectGroupChecker;
        _acadHighlightManager = acadHighlightManager;
        _cwCadSelectionManager = cwCadSelectionManager;
        _dialogStack = dialogStack;
        _netFactory = netFactory;
        _woFactory = woFactory;
        _acadDBSetter = acadDBSetter;
        _messageBox = messageBox;
    }

    public void ShowWizard()
    {
        // While a wizard is running, another call only shows a message. The flag is cleared in the
        // finally block, so an exception does not leave the wizard locked.
        if (_wizardOpened)
        {
            _messageBox.Show(ElectricaCoreLocalizationDictionary.МастерПросмотраОбъектовУжеОткрытНаДругомПлане_.GetLocalizedString(), PlatformLocalizationDictionary.Information);
            return;
        }

        try
        {
            _wizardOpened = true;
            // SortedDictionary keeps the height keys in ascending order, so the form receives
            // heights sorted from lowest to highest.
            var verticalCableObjects = new SortedDictionary<double, List<IAcadObject>>();
            var trueTracesToHeightLight = new List<GlobalId>();
            var deviceList = new List<IAcadObject>();
            var traceObjectList = new List<IAcadObject>();
            var wrongTracesToHeightLight = new List<GlobalId>();

            // The net is read once per wizard opening; every pass of the loop below reuses the
            // same device, trace and height data.
            InitData(verticalCableObjects, deviceList, traceObjectList);

            using var form = new ElShowShellStructureForm();
            form.SetData(deviceList, verticalCableObjects.Keys);
            // FormDialogResult is set to NONE before each showing. A close that sets no other
            // result therefore keeps the loop going, and the only exits are CANCEL or a successful
            // highlight in one of the two modes.
            do
            {
                form.FormDialogResult = ElShowShellStructureForm.FormDialogResultEnum.NONE;
                form.ShowDialogOnOwner(_dialogStack);

                if (form.FormDialogResult ==
                    ElShowShellStructureForm.FormDialogResultEnum.SHOW_SHEL_STRUCTURE)
                {
                    // Only the true traces end up in the selection. Traces collected as wrong are
                    // highlighted as friends but never selected.
                    if (ShowShellStructure(form, trueTracesToHeightLight, traceObjectList,
                            wrongTracesToHeightLight) == ErrCode.SUCCESS)
                    {
                        _caeObjectHighlightService.Reset();
                        var acadObjectIds = SelectIdObjects(trueTracesToHeightLight);
                        _cwCadSelectionManager.SetObjectsSs(acadObjectIds);
                        break;
                    }
                }
                else if (form.FormDialogResult ==
                         ElShowShellStructureForm.FormDialogResultEnum.SHOW_BY_HEIGHT)
                {
                    if (ShowEquipByHeight(form, verticalCableObjects) == ErrCode.SUCCESS)
                    {
                        _caeObjectHighlightService.Reset();
                        var objectsToSelect = form.SelectedHeight;
                        // The selection is built again from the same height key the form reports,
                        // so it matches the objects that were just highlighted.
                        var acadObjectIds = SelectIdObjects(GetObjectsOnHeight(objectsToSelect, verticalCableObjects));
                        _cwCadSelectionManager.SetObjectsSs(acadObjectIds);
                        break;
                    }
                }

                // Any outcome other than success clears the highlights before the form is shown
                // again, so the next attempt starts clean.
                _caeObjectHighlightService.Reset();
            } while (form.FormDialogResult != ElShowShellStructureForm.FormDialogResultEnum.CANCEL);
        }
        finally
        {
            _wizardOpened = false;
        }
    }

    /// <summary>
    /// Ids on other papers are dropped, each remaining handle is resolved through the factory, and
    /// handles that resolve to a null ObjectId are discarded. For example, three ids, one on
    /// another paper and one with an unresolved handle, give an array of one ObjectId.
    /// </summary>
    private ObjectId[] SelectIdObjects(IReadOnlyList<GlobalId> acadObjects)
    {
        var curPaperId = _acadDBSetter.GetCurrentPaperId();
        return acadObjects.Where(id => id.paperId == curPaperId)
            .Select(o => _woFactory.GetIdByHandle(o.handle))
            .Where(objId => !objId.IsNull)
            .ToArray();
    }

    /// <summary>
    /// This overload applies the same paper filter and handle lookup, reading the id from each
    /// object's AcId.
    /// </summary>
    private ObjectId[] SelectIdObjects(IReadOnlyList<IAcadObject> acadObjects)
    {
        var curPaperId = _acadDBSetter.GetCurrentPaperId();
        return acadObjects.Where(id => id.AcId.paperId == curPaperId)
            .Select(o => _woFactory.GetIdByHandle(o.AcId.handle))
            .Where(objId => !objId.IsNull)
            .ToArray();
    }

    private ErrCode ShowEquipByHeight(ElShowShellStructureForm form,
        IReadOnlyDictionary<double, List<IAcadObject>> verticalCableObjects)
    {
        var height = form.SelectedHeight;
        foreach (var acadObject in GetObjectsOnHeight(height, verticalCableObjects))
        {
            _caeObjectHighlightService.AddTrueObject(acadObject.AcId);
        }

        return _acadHighlightManager.WaitUserResponce(CadToolwareLocalizationDictionary
            .УкажитеОдинИтолькоОдинОбъектКоторыйНужноОтобразить.GetLocalizedString());
    }

    private IReadOnlyList<IAcadObject> GetObjectsOnHeight(double height,
        IReadOnlyDictionary<double, List<IAcadObject>> verticalCableObjects)
    {
        // The height must match a key exactly, since the key is a double. A height with no key
        // gives an empty list, so nothing is highlighted or selected for it.
        if (verticalCableObjects.TryGetValue(height, out var objectsOnHeight))
        {
            Guard.ThrowIf.Variable.IsNull(objectsOnHeight, nameof(objectsOnHeight));
            return objectsOnHeight;
        }

        return new List<IAcadObject>();
    }

    /// <summary>
    /// отображает объекты находящиеся в высотой структуре выбранного оборудования
    /// </summary>
    private ErrCode ShowShellStructure(ElShowShellStructureForm form,
        ICollection<GlobalId> trueTracesToHeightLight,
        List<IAcadObject> traceObjectList,
        ICollection<GlobalId> wrongTracesToHeightLight)
    {
        // Both collections are cleared, so results from an earlier pass of the wizard loop do not
        // carry over.
        trueTracesToHeightLight.Clear();
        wrongTracesToHeightLight.Clear();
        var device = form.SelectedObject;
        if (device == null)
        {
            return ErrCode.SHOW_SHELL_NO_SELECTED;
        }

        // Selecting a shell treats all of its output feeders as main. Selecting a feeder uses its
        // MainOwner shell and treats only that feeder as main. A feeder whose owner is not a
        // shell, or any other device type, highlights nothing, yet the user's response is still
        // awaited.
        if (device is IFidersShell shell)
        {
            HighlightShell(shell, null, trueTracesToHeightLight, traceObjectList, wrongTracesToHeightLight);
        }
        else if (device is ElFider fider)
        {
            var owner = device.MainOwner as IFidersShell;

            if (owner != null)
            {
                HighlightShell(owner, fider, trueTracesToHeightLight, traceObjectList, wrongTracesToHeightLight);
            }
        }

        // Traces in the true list are highlighted as true objects, and those in the wrong list as
        // friend objects.
        foreach (var trueObjId in trueTracesToHeightLight)
        {
            _caeObjectHighlightService.AddTrueObject(trueObjId);
        }

        foreach (var wrongObjId in wrongTracesToHeightLight)
        {
            _caeObjectHighlightService.AddFriendObject(wrongObjId);
        }

        return _acadHighlightManager.WaitUserResponce(CadToolwareLocalizationDictionary
            .УкажитеОдинИтолькоОдинОбъектКоторыйНужноОтобразить.GetLocalizedString());
    }

    /// <summary>
    /// Подсвечивает структуре высоты
    /// </summary>
    /// <param name="shell">оборудование по которому ищем трассы</param>
    /// <param name="fiderToNotHeightLight">фидер до которого строилась структура (если построение начато с фидера)</param>
    /// <param name="trueTracesToHeightLight">список трасс которое находится в структуре высоты.</param>
    /// <param name="wrongTracesToHeightLight">список трас построенных до фидера, тем что находятся в структуре высоты.</param>
    private void HighlightShell(IFidersShell shell, IAcadObject? fiderToNotHeightLight,
        ICollection<GlobalId> trueTracesToHeightLight,
        List<IAcadObject> traceObjectList,
        ICollection<GlobalId> wrongTracesToHeightLight)
    {
        // The shell itself is marked as the main object before any of its feeders are processed.
        _caeObjectHighlightService.AddMainObject(shell.AcId);
        var outputFiders = _shellBusBuilder.GetOutputFiders(shell);
        foreach (var outputFider in outputFiders)
        {
            // A null feeder means the search started from the shell, so every output feeder is
            // main; otherwise only the output feeder equal to the given one is.
            var isMainHighLighting = outputFider == fiderToNotHeightLight || fiderToNotHeightLight == null;
            HighLightFiderConnectedToFider(outputFider, isMainHighLighting);
            HighlightTraces(outputFider, isMainHighLighting, trueTracesToHeightLight, traceObjectList,
                wrongTracesToHeightLight);
        }
    }

    /// <summary>
    /// For each trace routed along the feeder, a main feeder adds it to the true list once and
    /// removes it from the wrong list. A non-main feeder adds it to the wrong list only if it is in
    /// neither list. So a trace shared with the main feeder ends up true in either order: with
    /// feeders F1 (non-main) then F2 (main), trace T goes to wrong and then moves to true; with F2
    /// first, F1 leaves it alone.
    /// </summary>
    private void HighlightTraces(ICaeFider fider, bool isMainHighLighting,
        ICollection<GlobalId> trueTracesToHeightLight,
        List<IAcadObject> traceObjectList,
        ICollection<GlobalId> wrongTracesToHeightLight)
    {
        foreach (var trace in traceObjectList)
        {
            if (_objectGroupChecker.IsRouted(trace, fider))
            {
                var traceObjId = trace.AcId;
                if (isMainHighLighting)
                {
                    if (!trueTracesToHeightLight.Contains(traceObjId))
                    {
                        trueTracesToHeightLight.Add(traceObjId);
                    }

                    wrongTracesToHeightLight.Remove(traceObjId);
                }
                else if (!trueTracesToHeightLight.Contains(traceObjId) && !wrongTracesToHeightLight.Contains(traceObjId))
                {
                    wrongTracesToHeightLight.Add(traceObjId);
                }
            }
        }
    }

    /// <summary>
    /// Each slave whose MainOwner is an AcadNode has that node highlighted, as true for a main
    /// feeder and as a friend otherwise. These nodes go straight to the highlight service and are
    /// not added to the trace lists, so they never become part of the final selection.
    /// </summary>
    private void HighLightFiderConnectedToFider(CaeFider fider, bool isMainHighLighting)
    {
        foreach (var onFiderSlave in fider.Slaves)
        {
            if ((onFiderSlave as IAcadObject)?.MainOwner is AcadNode node)
            {
                if (isMainHighLighting)
                {
                    _caeObjectHighlightService.AddTrueObject(node.AcId);
                }
                else
                {
                    _caeObjectHighlightService.AddFriendObject(node.AcId);
                }
            }
        }
    }

    /// <summary>
    /// Создает словарь с объекта по высоте
    /// </summary>
    private void InitData(IDictionary<double, List<IAcadObject>> verticalCableObjects,
        ICollection<IAcadObject> deviceList, ICollection<IAcadObject> traceObjectList)
    {
        // A new net is created and loaded on each call. deviceList is not cleared here, unlike the
        // other two collections; ShowWizard always passes a new list.
        verticalCableObjects.Clear();
        var acadNet = _netFactory.NewNet();

        acadNet.Load();
        traceObjectList.Clear();
        var acadObjects = acadNet.Nodes.OfType<IAcadObject>();
        foreach (var acadObject in acadObjects)
        {
            // The property pattern admits only shells whose IsSubBoard is false.
            if (acadObject is IFidersShell { IsSubBoard: false })
            {
                deviceList.Add(acadObject);
            }

            // ScsTrace objects use Height and vertical trace objects use MountingHeightMm. Both
            // kinds go into the trace list and the height map, while vertical cable objects below
            // go into the height map only.
            if (acadObject is ScsTrace or AcadVerticalTraceObject)
            {
                traceObjectList.Add(acadObject);
                double mountingHeight;
                if (acadObject is ScsTrace)
                {
                    mountingHeight = (acadObject as ScsTrace).Height;
                }
                else
                {
                    mountingHeight = (acadObject as AcadVerticalTraceObject).MountingHeightMm;
                }

                AddEquipToDic(mountingHeight, acadObject, verticalCableObjects);
            }

            if (acadObject is ScsVerticalCableObject x)
            {
                AddEquipToDic(x.MountingHeightMm, x, verticalCableObjects);
            }
        }
    }

    /// <summary>
    /// добавляет объект в словарь
    /// </summary>
    private void AddEquipToDic(double height, IAcadObject verticalObject,
        IDictionary<double, List<IAcadObject>> verticalCableObjects)
    {
        // A list is created the first time a height appears. For example, objects a and b at 3000
        // and c at 1500 give 1500 mapped to c and 3000 mapped to a and b.
        if (!verticalCableObjects.TryGetValue(height, out var verticalObjects))
        {
            verticalObjects = new List<IAcadObject>();
            verticalCableObjects.Add(height, verticalObjects);
        }

        Guard.ThrowIf.Variable.IsNull(verticalObjects, nameof(verticalObjects));
        verticalObjects.Add(verticalObject);
    }
}
