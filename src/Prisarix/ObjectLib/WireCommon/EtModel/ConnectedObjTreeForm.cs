/*
 * Hosts an EtModelTabControl together with the menus, toolbars and tabs supplied by application
 * add-ins, and records in DlgRes why it was hidden or closed. Callers set AcadNet, pass add-ins to
 * AddEtAppAddIn, and then show the form. When it returns, they read DlgRes and, for ShowObjects,
 * also ObjectsToShow. Menu and toolbar entries are built recursively from command item trees, and
 * a click runs the item's delegate between BeginUpdate and EndUpdate on AcadNet's model objects.
 * The _tabs list is the form's own record of the added tabs; board selection and close
 * notification walk it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.Et;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

public sealed partial class ConnectedObjTreeForm : Form
{
    /// <summary>
    /// Every tab passed in through AddEtAppAddIn, kept in the order it was added.
    /// </summary>
    private readonly List<IEtTab> _tabs = [];
    private readonly IImageSourceCache _imageSourceCache;

    public ConnectedObjTreeForm()
    {
        InitializeComponent();
        FormClosing += OnConnectedObjTreeFormClosing;
        _menuStrip.ItemAdded += OnMenuStripItemAdded;
        // The tab control calls ShowObjects when objects are to be shown on the plan.
        _etModelTabs.ShowObjectsOnPlan = ShowObjects;
        DlgRes = EtModelFormDlgRes.None;
        // Resolved once here; CreateMenuItem uses it to turn each item's image into a bitmap.
        _imageSourceCache = CwPlatform.ResolveNotNull<IImageSourceCache>();
    }

    /// <inheritdoc />
    protected override void OnShown(EventArgs e)
    {
        // Reset on every show, so a result left by an earlier hide, such as ShowObjects, is not
        // read again after the form reappears.
        DlgRes = EtModelFormDlgRes.None;
        base.OnShown(e);
    }

    /// <summary>
    /// Hides rather than closes, so the form and its tab state stay alive for a later Show and the
    /// closing handler does not run.
    /// </summary>
    private void ShowObjects(IEnumerable<IAcadNode> objects)
    {
        ObjectsToShow = objects;
        DlgRes = EtModelFormDlgRes.ShowObjects;
        Hide();
    }

    internal IEnumerable<IAcadNode>? ObjectsToShow { get; private set; }

    #region AcadNet

    public IAcadNet? AcadNet
    {
        get => _etModelTabs.AcadNet;
        set => _etModelTabs.AcadNet = value;
    }

    #endregion AcadNet

    #region AddEtAppAddIn()

    /// <summary>
    /// Menus and toolbars are created before tabs, and any null collection on the add-in is
    /// skipped. Repeated calls add more entries without removing duplicates.
    /// </summary>
    public void AddEtAppAddIn(IEtApplicationAddIn etAppAddIn)
    {
        if (etAppAddIn.Menus is not null)
        {
            foreach (IEtMainMenuItem mainMenuItem in etAppAddIn.Menus)
            {
                CreateMenu(mainMenuItem);
            }
        }
        if (etAppAddIn.Toolbars is not null)
        {
            foreach (IEtToolbar toolbar in etAppAddIn.Toolbars)
            {
                CreateToolBar(toolbar);
            }
        }
        List<IEtTab>? tabs = etAppAddIn.Tabs;
        if (tabs is not null)
        {
            _tabs.AddRange(tabs);
            foreach(IEtTab tab in tabs)
            {
                _etModelTabs.AddTab(tab);
            }
        }
    }
    #endregion AddEtAppAddIn()

    #region SelectedBoardNames

    public void SetSelectedBoardService()
    {
        // Passes the form's own _tabs list to the service resolved from the platform container.
        CwPlatform.ResolveNotNull<INotSelectedBoardSettingService>().SetTubs(_tabs);
    }

    /// <summary>
    /// Only the first EtModelDevicePanel tab is consulted; if there is none, an empty list is
    /// returned.
    /// </summary>
    public IReadOnlyList<GlobalId> GetNotSelectedBoardIds()
    {
        foreach (IEtTab t in _tabs)
        {
            if (t is EtModelDevicePanel d)
                return d.NotSelectedBoardIds;
        }
        return new List<GlobalId>();
    }

    /// <summary>
    /// Forwards the same list, which may be null, to each tab that supports board selection; all
    /// other tabs are left untouched.
    /// </summary>
    public void SetSelectedBoard(IReadOnlyList<GlobalId>? notSelectedBoardNames)
    {
        foreach (IEtTab t in _tabs)
        {
            if (t is ISelectedBoardSettable s)
                s.SetSelectedBoard(notSelectedBoardNames);
        }
    }
    #endregion SelectedBoardNames

    public string? SelectedTab
    {
        get => _etModelTabs.SelectedTab;
        set => _etModelTabs.SelectedTab = value;
    }

    /// <summary>
    /// None after each show, or ShowObjects, CustomAction or ReopenForm. Closing through the button
    /// or Escape leaves it at None.
    /// </summary>
    internal EtModelFormDlgRes DlgRes { get; private set; }

    public Action? CustomAction { get; set; }

    /// <summary>
    /// Hides the form so it can be reused; CustomAction itself is not invoked here.
    /// </summary>
    public void HideForCustomAction()
    {
        DlgRes = EtModelFormDlgRes.CustomAction;
        Hide();
    }
    /// <summary>
    /// Unlike the hide methods, this closes the form, so the closing handler notifies every tab.
    /// </summary>
    public void CloseForUpdate()
    {
        DlgRes = EtModelFormDlgRes.ReopenForm;
        Close();
    }
    /// <summary>
    /// The designer starts the menu strip hidden and it is shown when the first item is added, so a
    /// form without add-in menus has no empty menu bar.
    /// </summary>
    private void OnMenuStripItemAdded(object? sender, ToolStripItemEventArgs e)
    {
        if (!_menuStrip.Visible)
        {
            _menuStrip.Visible = true;
        }
    }

    /// <summary>
    /// Runs only on a real close; hiding through ShowObjects or HideForCustomAction does not raise
    /// this event.
    /// </summary>
    private void OnConnectedObjTreeFormClosing(object? sender, FormClosingEventArgs e)
    {
        foreach (IEtTab tab in _tabs)
        {
            tab.OnTabClose();
        }
    }
    #region menu & toolbar

    private void CreateMenu(IEtMainMenuItem mainMenuItem)
    {
        ToolStripMenuItem dropDown = new(mainMenuItem.Name);
        _menuStrip.Items.Add(dropDown);
        foreach (var commandItem in mainMenuItem.CommandItems)
        {
            CreateMenuItem(commandItem, dropDown.DropDownItems);
        }
    }

    private void CreateToolBar(IEtToolbar etToolBar)
    {
        ToolStrip toolStrip = new()
        {
            ShowItemToolTips = true,
            Name = etToolBar.Name,
            Dock = DockStyle.None,
            GripStyle = ToolStripGripStyle.Visible,
            RenderMode = ToolStripRenderMode.System,
            Left = 0,
        };
        // Places the new strip to the right of the rightmost existing strip: with strips ending at
        // 120 and 250, Left becomes 250. The casts require the top panel to hold only ToolStrip
        // controls.
        foreach (var c in _toolStripContainer.TopToolStripPanel.Controls)
        {
            if (toolStrip.Left < ((ToolStrip)c).Right)
                toolStrip.Left = ((ToolStrip)c).Right;
        }
        _toolStripContainer.TopToolStripPanel.Controls.Add(toolStrip);

        // A checked entry in the panel's context menu, linked through Tag, lets the user hide and
        // show this strip.
        ToolStripMenuItem toolbarPanelContextMenuItem = new(etToolBar.Name);
        toolbarPanelContextMenuItem.Tag = toolStrip;
        toolbarPanelContextMenuItem.Checked = true;
        toolbarPanelContextMenuItem.Click += OnToolBarPanelContextMenuItemClick;
        _toolbarPanelContextMenu.Items.Add(toolbarPanelContextMenuItem);

        foreach (var commandItem in etToolBar.CommandItems)
        {
            CreateMenuItem(commandItem, toolStrip.Items);
        }
    }

    private void OnToolBarPanelContextMenuItemClick(object? sender, EventArgs e)
    {
        if (sender is not ToolStripMenuItem contextMenuItem || contextMenuItem.Tag is not ToolStrip toolStrip)
            return;
        // Flips the strip's visibility and copies the new state onto the check mark in a single
        // assignment.
        toolStrip.Visible = contextMenuItem.Checked = !toolStrip.Visible;
    }

    /// <summary>
    /// Recursive. Command items become clickable menu items that may have sub-items, and Dropdown
    /// items become drop-down buttons with no click handler of their own. Separator items become
    /// separators, and any other type adds nothing.
    /// </summary>
    private void CreateMenuItem(ContextMenuCommandItem menuItem, ToolStripItemCollection items)
    {
        ToolStripItem? popupMenuItem = null;
        switch (menuItem.CommandType)
        {
            case ContextMenuCommandItemType.Command:
                popupMenuItem = new ToolStripMenuItem(menuItem.Text,
                    _imageSourceCache.GetImage(menuItem.Image).BitmapSourceToBitmap());
                popupMenuItem.DisplayStyle = ToolStripItemDisplayStyleConverter.ConvertDisplayStyle(menuItem.DisplayStyle);
                popupMenuItem.Click += OnToolStripMenuItemClick;
                popupMenuItem.Tag = menuItem;
                foreach (var commandItem in menuItem.CommandItems)
                {
                    CreateMenuItem(commandItem, ((ToolStripMenuItem)popupMenuItem).DropDownItems);
                }
                break;
            case ContextMenuCommandItemType.Separator:
                popupMenuItem = new ToolStripSeparator();
                break;
            case ContextMenuCommandItemType.Dropdown:
                popupMenuItem = new ToolStripDropDownButton(menuItem.Text,
                    _imageSourceCache.GetImage(menuItem.Image).BitmapSourceToBitmap());
                popupMenuItem.DisplayStyle = ToolStripItemDisplayStyleConverter.ConvertDisplayStyle(menuItem.DisplayStyle);
                foreach (var commandItem in menuItem.CommandItems)
                {
                    CreateMenuItem(commandItem, ((ToolStripDropDownButton)popupMenuItem).DropDown.Items);
                }
                break;
        }
        if (popupMenuItem is not null)
        {
            popupMenuItem.ToolTipText = menuItem.ToolTip;
            items.Add(popupMenuItem);
        }
    }

    private void OnToolStripMenuItemClick(object? sender, EventArgs e)
    {
        // Acts only for ToolStripMenuItems tagged with a command item, so drop-down buttons never
        // get here.
        if ((sender as ToolStripMenuItem)?.Tag is not ContextMenuCommandItem c)
            return;

        // Groups the model changes made by the delegate; finally makes sure EndUpdate runs even if
        // the delegate throws. AcadNet must already be set when this runs.
        AcadNet!.ModelObjects.BeginUpdate();
        try
        {
            c.ClickDelegate?.Invoke(MenuItemClickEventArgs.Empty);
        }
        finally
        {
            AcadNet!.ModelObjects.EndUpdate();
        }
    }
    #endregion menu & toolbar

    internal GlobalId[] GetSelectedItemPath() => _etModelTabs.GetSelectedPath();

    /// <summary>
    /// A null path leaves the current selection unchanged.
    /// </summary>
    internal void SetSelectionItemPath(GlobalId[]? selectedItemPath)
    {
        if(selectedItemPath == null) return;
         _etModelTabs.SetSelectedItemByGlobalIds(selectedItemPath);
    }
    private void _closeButton_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void SettingsForm_KeyDown(object sender, KeyEventArgs e)
    {
        if (e is not null &&
            e.KeyCode == Keys.Escape)
        {
            Close();
        }
    }
}
