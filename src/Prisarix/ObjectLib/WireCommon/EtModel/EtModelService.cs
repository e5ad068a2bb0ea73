/*
 * Shows a modal tree form over a freshly loaded CAD net and loops on the form's result codes until
 * the user closes it. Between openings it keeps the selected tab, the selected item path, the form
 * size and the unselected board ids. Each opening builds a new net through the net factory, loads
 * it and passes it to every registered load handler. The net is then handed to the form together
 * with every registered add-in. The service also registers itself as an add-in, adding a refresh
 * command that closes the form so it is rebuilt and a check command that runs the project checks
 * on the form's net. BuildEtModel and BuildModelNet build hierarchy models without any form.
 */
using Prisarix.CAE.Localization;
using CaeImages = Prisarix.CAE.Images;
using Images = Prisarix.ObjectLib.WireCommon.Db.Images;
using Prisarix.Et;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.CAE.ChecksLib;
using Prisarix.Platform.FormExtension;
using Prisarix.Settings;
using System.Drawing;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

[Component]
public sealed class EtModelService : IEtModelService, IEtApplicationAddIn
{
    private readonly ISettingsService _settingsService;
    private readonly ICadShowOnPlanService _cadShowOnPlanService;
    private readonly IProjectChecksRunner _checksRunner;
    private readonly IDialogStack _dialogStack;
    private readonly ICursor _cursor;
    private readonly IReadOnlyList<IEtModelOnLoadNetHandler> _netLoadHandlers;
    private readonly IAcadNetFactory _netFactory;
    /// <summary>
    /// SaveSelection copies this from the form and CreateConnectedObjTreeForm hands it back to the
    /// next form, so the board choice survives reopening; it is empty before the first session
    /// ends.
    /// </summary>
    public IReadOnlyList<GlobalId> NotSelectedBoardIds { get; set; } = [];
    /// <summary>
    /// Null until the first SaveSelection; it is passed to the new form as is.
    /// </summary>
    private GlobalId[]? _selectedItemPath;
    private string SelectedTab { get; set; } = string.Empty;
    /// <summary>
    /// Size.Empty means no size has been saved yet, and the new form then keeps its own default
    /// size.
    /// </summary>
    private Size _formSize = Size.Empty;
    /// <summary>
    /// Non-null only while OpenShellForm runs, because its finally block disposes the form and
    /// clears this field. Outside a session, Net returns null and CloseEtModelForm,
    /// HideEtModelForm, ReopenForm and Check do nothing.
    /// </summary>
    private ConnectedObjTreeForm? _connectedObjTreeForm;
    /// <summary>
    /// Add-ins are attached to each new form in registration order; the service itself is first
    /// because the constructor adds it.
    /// </summary>
    private readonly List<IEtApplicationAddIn> _etAppaddInList = [];

    public EtModelService(ISettingsService settingsService, ICadShowOnPlanService cadShowOnPlanService, IProjectChecksRunner checksRunner,
        IDialogStack dialogStack, ICursor cursor, IReadOnlyList<IEtModelOnLoadNetHandler> netLoadHandlers, IAcadNetFactory netFactory)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory);
        Guard.ThrowIf.Argument.IsNull(cursor);
        Guard.ThrowIf.Argument.IsNull(netLoadHandlers);
        Guard.ThrowIf.Argument.IsNull(dialogStack);
        Guard.ThrowIf.Argument.IsNull(settingsService);
        Guard.ThrowIf.Argument.IsNull(cadShowOnPlanService);
        Guard.ThrowIf.Argument.IsNull(checksRunner);

        _settingsService = settingsService;
        _cadShowOnPlanService = cadShowOnPlanService;
        _checksRunner = checksRunner;
        _dialogStack = dialogStack;
        _cursor = cursor;
        _netLoadHandlers = netLoadHandlers;
        _netFactory = netFactory;

        // Registering itself puts this service's menu, toolbar and tabs on every form it opens.
        AddEtAppAddIn(this);
    }

    public IAcadNet? Net
    {
        get
        {
            return _connectedObjTreeForm?.AcadNet;
        }
    }

    /// <summary>
    /// Each device panel created by Tabs starts with this value, and devicePanel_Close copies the
    /// panel's value back, so the room view survives across panels.
    /// </summary>
    private RoomViewEnum RoomViewState { get; set; }


    public void AddEtAppAddIn(IEtApplicationAddIn etAppAddIn)
    {
        _etAppaddInList.Add(etAppAddIn);
    }

    /// <summary>
    /// Repeats whole open-and-close cycles while OpenShellForm reports ReopenForm, so each refresh
    /// gets a new form and a newly loaded net; any other result ends the loop.
    /// </summary>
    public void ShowShellForm()
    {
        do
        {
        } while (OpenShellForm() == EtModelFormDlgRes.ReopenForm);
    }

    /// <summary>
    /// Each time the modal dialog returns, reacts to its DlgRes. ShowObjects highlights the objects
    /// on the plan and, on success, ends the session. ReopenForm ends the session so the caller can
    /// rebuild. CustomAction runs the stored callback and shows the form again. A failed
    /// ShowObjects or any other unhandled result also reshows the form, and None ends the loop.
    /// </summary>
    private EtModelFormDlgRes OpenShellForm()
    {
        try
        {
            CreateConnectedObjTreeForm();
            _connectedObjTreeForm!.ShowDialogOnOwner(_dialogStack);

            while (_connectedObjTreeForm.DlgRes is not EtModelFormDlgRes.None)
            {
                switch (_connectedObjTreeForm.DlgRes)
                {
                    case EtModelFormDlgRes.ShowObjects:
                        {
                            if (ShowObjects(_connectedObjTreeForm.ObjectsToShow) == ErrCode.Ok)
                            {
                                SaveSelection();
                                return EtModelFormDlgRes.ShowObjects;
                            }

                            break;
                        }
                    case EtModelFormDlgRes.ReopenForm:
                        {
                            SaveSelection();
                            return EtModelFormDlgRes.ReopenForm;
                        }

                    case EtModelFormDlgRes.CustomAction:
                        _connectedObjTreeForm.CustomAction?.Invoke();
                        // Cleared after running, so a later CustomAction result without a newly
                        // stored callback does not repeat the old one.
                        _connectedObjTreeForm.CustomAction = null;
                        break;
                }

                _connectedObjTreeForm.ShowDialogOnOwner(_dialogStack);
            }

            // Selection is saved on every normal exit so the next form can restore it; no save
            // happens when an exception propagates.
            SaveSelection();
            return EtModelFormDlgRes.None;
        }
        finally
        {
            // Runs even if showing or handling throws, so the form is disposed and the field
            // reset; the callback is dropped before disposal.
            if (_connectedObjTreeForm is not null)
            {
                _connectedObjTreeForm.CustomAction = null;
                _connectedObjTreeForm.Dispose();
            }

            _connectedObjTreeForm = null;
        }
    }

    /// <summary>
    /// Needs a live form; it is only called inside OpenShellForm, before the finally block disposes
    /// it.
    /// </summary>
    private void SaveSelection()
    {
        SelectedTab = _connectedObjTreeForm!.SelectedTab;
        _selectedItemPath = _connectedObjTreeForm.GetSelectedItemPath();
        _formSize = _connectedObjTreeForm.Size;
        NotSelectedBoardIds = _connectedObjTreeForm.GetNotSelectedBoardIds();
    }

    /// <summary>
    /// The net is loaded and assigned to the form before add-ins are attached, so each add-in's
    /// OnShowEtForm runs while the form already has its net. The saved boards, tab, item path and
    /// size are applied after that.
    /// </summary>
    private void CreateConnectedObjTreeForm()
    {
        _connectedObjTreeForm = new();
        RebuildNet(true);

        foreach (var etAppAddIn in _etAppaddInList)
        {
            _connectedObjTreeForm.AddEtAppAddIn(etAppAddIn);
            etAppAddIn.OnShowEtForm();
        }

        _connectedObjTreeForm.SetSelectedBoard(NotSelectedBoardIds);
        _connectedObjTreeForm.SetSelectedBoardService();
        _connectedObjTreeForm.SelectedTab = SelectedTab;
        _connectedObjTreeForm.SetSelectionItemPath(_selectedItemPath);

        if (_formSize != Size.Empty)
        {
            _connectedObjTreeForm.Size = _formSize;
        }
    }

    /// <summary>
    /// Loads a separate net with useForm false, so no open form is touched, and builds the model
    /// with a null argument.
    /// </summary>
    public Hierarchy.EtModel BuildEtModel()
    {
        Hierarchy.EtModel result = new(RebuildNet(false));
        result.Build(null);

        return result;
    }

    /// <summary>
    /// Uses the configured contour colour, falling back to red when the setting holds CwColor.None.
    /// OpenShellForm uses the returned code to decide whether the session ends.
    /// </summary>
    private ErrCode ShowObjects(IEnumerable<IAcadNode> objects)
    {
        CwColor color = _settingsService.GetColor(ColorTypes.ContourObjects);
        if (color == CwColor.None)
        {
            color = CwColors.Red;
        }

        return _cadShowOnPlanService.ShowObjects(objects, new ShowObjectSettings { Color = color });
    }

    public void CloseEtModelForm()
    {
        _connectedObjTreeForm?.Close();
    }

    /// <summary>
    /// The action is not run here: it is stored on the hidden form, and OpenShellForm runs it when
    /// the dialog returns CustomAction, then shows the form again.
    /// </summary>
    public void HideEtModelForm(Action action)
    {
        if (_connectedObjTreeForm is not null)
        {
            _connectedObjTreeForm.HideForCustomAction();
            _connectedObjTreeForm.CustomAction = action;
        }
    }

    /// <summary>
    /// Shows the wait cursor while a new net is created and loaded; the using block restores it
    /// even if loading or a handler throws. Load handlers always receive the net before the form
    /// does.
    /// </summary>
    private IAcadNet RebuildNet(bool useForm)
    {
        using (_cursor.SetCursor(Cursors.WaitCursor))
        {
            IAcadNet net = _netFactory.NewNet();
            net.Load();

            OnNetLoaded(net);

            if (useForm && _connectedObjTreeForm is not null)
            {
                _connectedObjTreeForm.AcadNet = net;
            }

            return net;
        }
    }

    /// <summary>
    /// Called by the refresh command. When the dialog then returns ReopenForm, ShowShellForm opens
    /// a new form with a reloaded net.
    /// </summary>
    private void ReopenForm()
    {
        _connectedObjTreeForm?.CloseForUpdate();
    }

    private void OnNetLoaded(IAcadNet net)
    {
        foreach (IEtModelOnLoadNetHandler handler in _netLoadHandlers)
        {
            handler.NetLoaded(net);
        }
    }

    /// <summary>
    /// Each read builds a new toolbar with the same commands as Menus.
    /// </summary>
    List<IEtToolbar> IEtApplicationAddIn.Toolbars
    {
        get
        {
            EtToolbar menu = new(WireCommonLocalizationDictionary.Model.GetLocalizedString());
            BuildMenu(menu);
            return [menu];
        }
    }

    List<IEtMainMenuItem> IEtApplicationAddIn.Menus
    {
        get
        {
            EtMainMenuItem menu = new(WireCommonLocalizationDictionary.Model.GetLocalizedString());
            BuildMenu(menu);

            return [menu];
        }
    }

    /// <summary>
    /// Each read creates a new device panel, so the room view state is carried in the RoomViewState
    /// field rather than in any panel.
    /// </summary>
    public List<IEtTab> Tabs
    {
        get
        {
            List<IEtTab> result = [];
            EtModelDevicePanel devicePanel = new() { RoomViewState = RoomViewState };
            devicePanel.Close += devicePanel_Close!;

            result.Add(devicePanel);

            return result;
        }
    }

    private void devicePanel_Close(object sender, EventArgs e)
    {
        if (sender is EtModelDevicePanel devicePanel)
        {
            RoomViewState = devicePanel.RoomViewState;
        }
    }

    /// <summary>
    /// Shared by Toolbars and Menus so both offer the refresh and check commands.
    /// </summary>
    private void BuildMenu(IContextMenuCommandItemCollection menu)
    {
        ContextMenuCommandItem refreshMenu = menu.AddMenuItem(PlatformLocalizationDictionary.MenRefresh);
        refreshMenu.ToolTip = PlatformLocalizationDictionary.MenRefresh.Localize();
        refreshMenu.Image = Images.Refresh;
        refreshMenu.ClickDelegate = _ => ReopenForm();

        ContextMenuCommandItem refreshCheckMenu = menu.AddMenuItem(CaeProjectLocalizationDictionary.MenCheck.GetLocalizedString());
        refreshCheckMenu.ClickDelegate = Check;
        refreshCheckMenu.Image = CaeImages.InspectorChecklistValid;
    }

    /// <summary>
    /// Does nothing when no form is open. Otherwise it runs the project checks on the net the form
    /// currently shows, and the guard throws if the form has no net.
    /// </summary>
    private void Check(MenuItemClickEventArgs eventArgs)
    {
        if (_connectedObjTreeForm is null)
        {
            return;
        }

        IAcadNet net = _connectedObjTreeForm.AcadNet;
        Guard.ThrowIf.Argument.IsNull(net);
        _checksRunner.RunChecker(net, true);
    }

    public void OnShowEtForm()
    {
    }

    /// <summary>
    /// The predicate is passed to Build unchanged, and null is accepted.
    /// </summary>
    internal Hierarchy.EtModelNet BuildModelNet(IAcadNet acadNet, Predicate<IPortMaster>? shellPredicate)
    {
        Hierarchy.EtModelNet result = new(acadNet);
        result.Build(shellPredicate);

        return result;
    }
}
