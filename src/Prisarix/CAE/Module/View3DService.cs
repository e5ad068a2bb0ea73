/*
 * Switches the current paper between two axonometric views and redraws CAD objects. ChangeView
 * first refreshes the objects if no view has been set yet, then flips the stored view id, which
 * also triggers a platform regen command, and applies a visual style matching the new view.
 * UpdateView loads the current paper into a net, or uses the one it is given. It opens attached
 * notes and trace elements into that net, then redraws the other views before the traces. A wait
 * cursor is shown throughout both operations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Utils;

namespace Prisarix.CAE.Module;

[Component]
public sealed class View3DService : IView3DService
{
    private readonly IAcadCmdService _acadCmdService;
    private readonly ICursor _resolve;
    private readonly IAcadNetFactory _netFactory;
    private readonly IAcadDBSetter _acadDBSetter;
    private readonly ICwDatabaseInfo _cwDatabaseInfo;
    private readonly IWoAttributeManager _woAttributeManager;
    private readonly ICwCadDocService _cwCadDocService;

    public View3DService(IAcadCmdService acadCmdService, IAcadDBSetter acadDBSetter, ICwDatabaseInfo cwDatabaseInfo,
        IWoAttributeManager woAttributeManager, ICursor resolve, IAcadNetFactory netFactory,
        ICwCadDocService cwCadDocService)
    {
        Guard.ThrowIf.Argument.IsNull(cwCadDocService, nameof(cwCadDocService));
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Guard.ThrowIf.Argument.IsNull(acadCmdService, nameof(acadCmdService));
        Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
        Guard.ThrowIf.Argument.IsNull(cwDatabaseInfo, nameof(cwDatabaseInfo));
        Guard.ThrowIf.Argument.IsNull(woAttributeManager, nameof(woAttributeManager));
        Guard.ThrowIf.Argument.IsNull(resolve, nameof(resolve));

        _acadCmdService = acadCmdService;
        _acadDBSetter = acadDBSetter;
        _cwDatabaseInfo = cwDatabaseInfo;
        _woAttributeManager = woAttributeManager;
        _resolve = resolve;
        _netFactory = netFactory;
        _cwCadDocService = cwCadDocService;
    }

    public void ChangeView()
    {
        using (_resolve.SetCursor(Cursors.WaitCursor))
        {
            // When no view is set, objects are refreshed first; VIEW_NULL is not VIEW_AXON, so the
            // flip that follows sets VIEW_AXON.
            if (CurrentView == ViewsEnum.VIEW_NULL)
            {
                UpdateView();
            }

            Change3DView();
            // The flip only ever yields VIEW_AXON or VIEW_AXON3D, so VIEW_AXON gets the Others
            // style and VIEW_AXON3D gets LineDrawing.
            _cwCadDocService.SetCurDocVisualStyle(CurrentView == ViewsEnum.VIEW_AXON
                                                      ? CadVisualStyles.Others
                                                      : CadVisualStyles.LineDrawing);
        }
    }

    public void UpdateView(IAcadNet? net = null)
    {
        using (_resolve.SetCursor(Cursors.WaitCursor))
        {
            var currentPaper = _acadDBSetter.GetCurrentPaperId();

            // A net passed in is used as it is and is not loaded, so it must already hold the
            // current paper's objects.
            if (net == null)
            {
                net = _netFactory.NewNet();
                net.Load(currentPaper);
            }

            var traces = new List<IObjectView>();

            // Notes of every node are opened into the net before any view is redrawn.
            foreach (var acadObject in net.GetNodes<IAcadNode>())
            {
                LoadNotes(acadObject, net);
            }

            foreach (var view in net.GetNodes<IObjectView>())
            {
                // Only traces on the current paper have their elements opened; those traces are
                // collected so they can be redrawn last.
                if (view.AcId.paperId == currentPaper && view is AcadTrace viewTrace)
                {
                    foreach (var id in viewTrace.GetTraceElements())
                    {
                        net.OpenObject(id);
                    }

                    traces.Add(view);
                }
            }

            foreach (var view in net.GetNodes<IObjectView>())
            {
                if (view.AcId.paperId == currentPaper && view is not AcadTrace)
                {
                    view.UpdateView();
                }
            }

            // Traces are redrawn after all other views on the current paper have been updated.
            foreach (var view in traces)
            {
                view.UpdateView();
            }
        }
    }

    private void LoadNotes(IAcadObject acadNode, IAcadNet net)
    {
        // No notes are loaded for nodes with a null id, a paper id of -1, or joint objects.
        if (acadNode.AcId.IsNull)
        {
            return;
        }

        if (acadNode.AcId.paperId == -1)
        {
            return;
        }

        if (acadNode is IJointObject)
        {
            return;
        }

        _woAttributeManager.GetObjectNotes(acadNode.AcId, out var noteIds);
        Array.ForEach(noteIds, id => net.OpenObject(id));
    }

    public ViewsEnum CurrentView
    {
        get => _cwDatabaseInfo.GetPaperViewId();
        // Every assignment writes the id and sends a regen, even when the value is unchanged.
        set
        {
            _cwDatabaseInfo.SetPaperViewId(value);
            RegenWiseObjects();
        }
    }

    private void Change3DView()
    {
        CurrentView = CurrentView == ViewsEnum.VIEW_AXON ? ViewsEnum.VIEW_AXON3D : ViewsEnum.VIEW_AXON;
    }

    public void RegenWiseObjects()
    {
        // Only ZwCad and Progeny are sent a regen command, each with its own command string; on
        // any other platform nothing is sent.
        if (CwPlatform.CadPlatform == CadPlatform.ZwCad)
        {
            _acadCmdService.SendStringToExecute("_REGEN\n");
        }

        if (CwPlatform.CadPlatform == CadPlatform.Progeny)
        {
            _acadCmdService.SendStringToExecute("_REGEN3\n");
        }
    }
}
