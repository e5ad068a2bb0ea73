/*
 * A user control that wraps a docking manager around a fill panel, which holds an optional inner
 * control, and hosts captioned, closable dockable bars keyed by their own control. Bars are
 * registered hidden through AddBar and then toggled with ShowBar and HideBar, which marshal onto
 * the control's UI thread, so AddBar must come first for each control. The docking layout is saved
 * to and loaded from a per-user settings file, and failures are swallowed.
 */
using System.ComponentModel;
using Prisarix.Studio.Core;
using Prisarix.Studio.Forms.Docking;
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using static Prisarix.OS;
using Prisarix.ASU.AddIn.Reports.AutomationScheme;
using AvalonDock;
using DockingManager = Prisarix.Studio.Forms.Docking.DockingManager;

namespace Prisarix.Studio.UI.Controls;

public class DockingPane : UserControl
{
    private delegate void ContainerControlHandler(ContainerControl control);
    private delegate void SaveConfigHandler();

    private const string FileName = "MainForm.Docking.config";
    readonly Container components;
    Panel _mainPane;
    readonly DockingManager _dockingManager;
    Control _innerControl;

    public DockingPane()
    {
        InitializeComponent();
        // Created after InitializeComponent so that _mainPane already exists when it becomes the
        // manager's inner control.
        _dockingManager = new DockingManager(this);
        _dockingManager.InnerControl = _mainPane;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            components?.Dispose();
        base.Dispose(disposing);
        _dockingManager.Dispose();
    }

    private void InitializeComponent()
    {
        _mainPane = new Panel();
        SuspendLayout();
        // 
        // _mainPane
        // 
        _mainPane.BackColor = SystemColors.ControlDarkDark;
        _mainPane.Dock = DockStyle.Fill;
        _mainPane.Location = new Point(0, 0);
        _mainPane.Name = "_mainPane";
        _mainPane.Size = new Size(472, 368);
        _mainPane.TabIndex = 0;
        Controls.Add(_mainPane);
        Name = "DockingPane";
        Size = new Size(472, 368);
        ResumeLayout(false);

    }

    public Control InnerControl
    {
        get => _innerControl;
        set
        {
            // The previous control is removed from the panel first; assigning null only clears it.
            if (_innerControl != null) _mainPane.Controls.Remove(_innerControl);
            _innerControl = value;
            if (_innerControl == null)
                return;
            _innerControl.Dock = DockStyle.Fill;
            _mainPane.Controls.Add(_innerControl);
        }
    }

    /// <summary>
    /// Filled by AddBar and read by ShowBar_ and HideBar_ to find the docking content for a bar's
    /// control.
    /// </summary>
    readonly Dictionary<ContainerControl, Content> _controlToContent = new();

    public void AddBar(ContainerControl control, string caption, Image icon)
    {
        var content = _dockingManager.Contents.Add(control, caption);
        content.CaptionBar = true;
        content.CloseButton = true;
        content.Control.BackColor = SystemColors.Control;
        content.Control.ForeColor = SystemColors.ControlText;
        content.BringToFront();
        content.DockingManager.AutoResize = true;
        if (icon != null)
        {
            content.ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
            content.ImageList.Images.Add(icon);
            content.ImageIndex = 0;
        }
        // Each bar is added as dockable and then hidden at once, so it stays invisible until
        // ShowBar is called.
        _dockingManager.AddContentWithState(content, State.Dockable);
        _dockingManager.HideContent(content);
        // A control can be registered only once; a second AddBar with the same control throws
        // ArgumentException here.
        _controlToContent.Add(control, content);
    }

    public void ShowBar(ContainerControl control)
    {

        // Invoke blocks until the handler has run on the thread that owns this control.
        if (InvokeRequired)
        {
            ContainerControlHandler handler = ShowBar_;
            Invoke(handler, control);
        }
        else
            ShowBar_(control);
    }

    public void HideBar(ContainerControl control)
    {

        if (InvokeRequired)
        {
            ContainerControlHandler handler = HideBar_;
            Invoke(handler, control);
        }
        else
        {
            HideBar_(control);
        }
    }

    void ShowBar_(ContainerControl control)
    {
        // Throws KeyNotFoundException for a control never passed to AddBar.
        var content = _controlToContent[control];
        _dockingManager.ShowContent(content);
    }

    void HideBar_(ContainerControl control)
    {
        var content = _controlToContent[control];
        _dockingManager.HideContent(content);
    }

    public void SaveConfig()
    {
        // Returns before InvokeRequired is checked, so nothing is saved while the control has no
        // handle.
        if (!Created) return;
        if (InvokeRequired)
        {
            Invoke(new SaveConfigHandler(SaveConfig_));
        }
        else
            SaveConfig_();
    }

    void SaveConfig_()
    {
        try
        {
            // The directory is created first because saving into a missing directory would fail;
            // any exception is swallowed.
            var directory = Path.GetDirectoryName(DockingManagerConfigFile);
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            _dockingManager.SaveConfigToFile(DockingManagerConfigFile);
        }
        catch (Exception)
        {
        }
    }

    public void LoadConfig()
    {
        try
        {
            Core.Studio.Instance.Directories.MoveLocalSettings(FileName);
            if (File.Exists(DockingManagerConfigFile))
                _dockingManager.LoadConfigFromFile(DockingManagerConfigFile);
        }
        catch (Exception)
        {
            // If the move or the load throws, the config file is deleted, so the next LoadConfig
            // finds no file and loads nothing.
            try
            {
                if (File.Exists(DockingManagerConfigFile))
                    File.Delete(DockingManagerConfigFile);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Recomputed on each access from the local user settings directory plus FileName.
    /// </summary>
    public static string DockingManagerConfigFile => PathCombiner.Combine(Core.Studio.Instance.Directories.LocalUserSettings, FileName);
}
