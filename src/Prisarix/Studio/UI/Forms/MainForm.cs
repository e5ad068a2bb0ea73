/*
 * Main application window: it owns the status bar, a WPF menu hosted in an ElementHost and a
 * docking pane, and it exposes the browser, menus, toolbar and bars that other studio code sets or
 * reads through its interfaces. The docking pane and status bar are laid out again below the
 * toolbar on every resize. SetEnabled, SetCursor and SafeClose marshal to the UI thread with
 * Invoke before they act. A close request is normally cancelled and turned into a hide or a studio
 * quit request, and the window closes only once _exit_command is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Prisarix.Platform.FormExtension;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Properties;
using Prisarix.Studio.Tree;
using Prisarix.Studio.UI.Bars;
using Prisarix.Utils;
using Prisarix.Wpf;
using IControl = Prisarix.Platform.FormExtension.IControl;

namespace Prisarix.Studio.UI.Forms
{
    public class MainForm : Form, IMainForm, IFrameOld, IForm, IControl, IControlWithOwner
    {
        /// <summary>
        /// Makes the toolbar hookup run on the first activation only; later activations would
        /// otherwise attach duplicate MouseEnter handlers.
        /// </summary>
        private bool _wasActivated;
        private const int WM_KEEPFOCUS = 0x7101;
        public MainForm()
        {
            InitializeComponent();
            _StatusBarWrapper = new StatusBarWrapper(_StatusBar)
            {
                Message = string.Empty
            };
            Activated += OnActivation;
            // On Linux the minimize button is removed from the title bar.
            if (OS.CurrentOS == OsType.Linux)
                MinimizeBox = false;
        }

        public IntPtr OwnerWindowHandle { get; set; }
        /// <summary>
        /// Re-parents the form to OwnerWindowHandle on every activation, then runs the one-time
        /// toolbar hookup.
        /// </summary>
        private void OnActivation(object sender, EventArgs e)
        {
            this.SetControlParent(OwnerWindowHandle);
            AttachToolbarToMouseEnter();
        }

        private void AttachToolbarToMouseEnter()
        {
            if(_wasActivated)
                return;
            _wasActivated = true;

            // Handlers are attached only when the toolbar's Control is a WinForms Control;
            // otherwise nothing is attached, but the flag stays set.
            if(ToolBar?.Control is Control control)
                AttachToControl(control, (subControl) => subControl.MouseEnter += MouseEnterToToolbar);
        }

        /// <summary>
        /// Hovering any toolbar control activates this form when another form is active.
        /// </summary>
        private void MouseEnterToToolbar(Object sender, EventArgs e)
        {
            if (ActiveForm != this)
                Activate();
        }

        /// <summary>
        /// Applies the action to the control first and then to each child, depth first, so every
        /// nested control gets the handler. Only children present at attach time are covered, and a
        /// null child throws.
        /// </summary>
        private void AttachToControl(Control control, Action<Control> action)
        {
            action(control);
            foreach(Control subControl in control.Controls)
            {
                Guard.ThrowIf.Variable.IsNull(subControl, nameof(subControl));
                AttachToControl(subControl, action);
            }
        }
        
        public void SetNormalIfMinimized()
        {
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
        }
        /// <summary>
        /// For WM_KEEPFOCUS the result is set to 1 before the message goes on to the base handler;
        /// all other messages pass through unchanged.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_KEEPFOCUS)
            {
                m.Result = new IntPtr(1);
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Lays out the status bar and docking pane by hand in the client area below the toolbar.
        /// The work is skipped when the form is minimized or hidden, or when the toolbar, docking
        /// pane or status bar is missing. Example, a 792x566 client area with a 25-high toolbar:
        /// the area starts at y 26 with height 540, the 22-high status bar goes to y 544, and the
        /// docking pane gets 792x518 at (0,26).
        /// </summary>
        private void MainForm_Resize(Object sender, EventArgs e)
        {
            if (WindowState != FormWindowState.Minimized)
            {
                if (!Visible)
                    return;
                if (ToolBar == null || Docking == null || _StatusBar == null)
                    return;
                var rect = ClientRectangle;
                // The extra pixel leaves a one-pixel gap under the toolbar.
                rect.Height -= ToolBar.Size.Height + 1;
                rect.Y += ToolBar.Size.Height + 1;

                _StatusBar.Location = new Point(rect.Left, rect.Bottom - _StatusBar.Height);
                _StatusBar.Size = new Size(rect.Width, _StatusBar.Height);
                rect.Height -= _StatusBar.Height;

                Docking.Size = rect.Size;
                Docking.Location = rect.Location;
            }
        }
        #region Members of the IFrame interface

        ICommandBar IFrameOld.ToolBar
        {
            get { return ToolBar; }
        }

        /// <summary>
        /// Returns null when the Properties bar is not an IUpp.
        /// </summary>
        IUpp IMainForm.Upp
        {
            get
            {
                var upp = Prisarix.Studio.Core.Studio.Instance.Bars["Properties"];
                if (upp is IUpp)
                    return (IUpp) upp;
                return null;
            }
        }
        IControl IMainForm.ActiveWindow
        {
            get { return ActiveWindow; }
        }
        IBrowser IMainForm.Browser
        {
            get { return Browser; }
        }
        IStatus IFrameOld.Status
        {
            get { return _StatusBarWrapper; }
        }
        ICommandBar IFrameOld.MainMenu
        {
            get { return MainMenu; }
        }
        IBars IMainForm.Bars
        {
            get { return Bars; }
        }
        void IMainForm.Close()
        {
            SafeClose();
        }
        Boolean IControl.Visible
        {
            get => Visible;
            set => Visible = value;
        }
        Size IControl.Size
        {
            get => Size;
            set => Size = value;
        }
        Point IControl.Location
        {
            get => Location;
            set => Location = value;
        }
        /// <summary>
        /// The recent-project command is refreshed before the form becomes visible.
        /// </summary>
        void IControl.Show()
        {
            Prisarix.Studio.Core.Solution.Commands.RecentProjectCommand.Update();
            Visible = true;
        }
        void IControl.Hide()
        {
            Visible = false;
        }
        public Object ParentControl
        {
            set => Parent = (Control) value;
        }
        public IBrowser Browser { get; set; }
        public ICommandBar MainMenu { get; set; }
        public ICommandBar ToolBar { get; set; }
        public IStatus Status => _StatusBarWrapper;
        public IControl ActiveWindow { get; set; }
        public IUpp Upp => Prisarix.Studio.Core.Studio.Instance.Bars["Properties"] as IUpp;
        /// <summary>
        /// The Output bar must be an ICommandControl for the cast to succeed; a control that is not
        /// an IOutput gives null.
        /// </summary>
        IOutput IMainForm.Output => ((ICommandControl)Bars["Output"]).Control as IOutput;
        public BarList Bars => Prisarix.Studio.Core.UI.UIExtension.Bars;
        public Controls.DockingPane Docking { get; private set; }
        #endregion
        #region Members
        /// <summary>
        /// While this is false, FormClosing cancels every close request.
        /// </summary>
        internal Boolean _exit_command;
        private readonly StatusBarWrapper _StatusBarWrapper;

        /// <summary>
        /// From another thread the call is marshalled with Invoke and waits for the UI thread to
        /// finish; SetCursor and SafeClose use the same pattern.
        /// </summary>
        internal void SetEnabled(Boolean value)
        {
            if(InvokeRequired)
            {
                var d = new SetEnabledHandler(SetEnabledAsync);
                Invoke(d, value);
            }
            else
                SetEnabledAsync(value);
        }

        internal void SetCursor(Cursor value)
        {
            if (InvokeRequired)
            {
                var d = new SetCursorHandler(SetCursorAsync);
                Invoke(d, value);
            }
            else
                SetCursorAsync(value);
        }
        internal void SafeClose()
        {
            if (InvokeRequired)
            {
                var d = new CloseHandler(CloseAsync);
                Invoke(d);
            }
            else
                CloseAsync();
        }

        #endregion
        
        #region SetEnabled

        private delegate void SetEnabledHandler(Boolean value);
        /// <summary>
        /// Returns early once the form is disposed. Otherwise Docking must be set, and the
        /// toolbar's Control must be a Control, or the cast throws.
        /// </summary>
        private void SetEnabledAsync(Boolean value)
        {
            if (IsDisposed)
                return;
            Docking.Enabled = value;
            ((Control)ToolBar.Control).Enabled = value;
            foreach (var item in wpfMenu.Items)
            {
            }
        }
        #endregion
        #region SetCoursor

        private delegate void SetCursorHandler(Cursor value);
        private void SetCursorAsync(Cursor value)
        {
            Cursor = value;
        }

        #endregion
        #region Close

        private delegate void CloseHandler();
        private void CloseAsync()
        {
            Close();
        }

        #endregion
        private void MainForm_Load(Object sender, EventArgs e)
        {
            Docking.LoadConfig();
        }

        /// <summary>
        /// With HideWhenClose, a close without _exit_command only hides the window. Otherwise a
        /// close without _exit_command asks the studio to quit when it is not busy, and this close
        /// is still cancelled. In both modes the close goes ahead only when _exit_command is set.
        /// </summary>
        private void MainForm_FormClosing(Object sender, FormClosingEventArgs e)
        {
            if (Prisarix.Studio.Core.Startup.HideWhenClose)
            {
                if (!_exit_command)
                {
                    e.Cancel = true;
                    Hide();
                }
                else
                    e.Cancel = false;
            }
            else
            {
                if (!_exit_command)
                {
                    if (!Prisarix.Studio.Core.Studio.Instance.IsBusy)
                        Prisarix.Studio.Core.Studio.Instance.Quit();
                    e.Cancel = true;
                }
                else
                    e.Cancel = false;
            }
        }

        public DialogResult ShowDialog(CommonDialog dialog)
        {
            return dialog.ShowDialog(this);
        }
        /// <summary>
        /// In silent mode the dialog is never shown and OK is returned; the CommonDialog overload
        /// above has no such check.
        /// </summary>
        public DialogResult ShowDialog(Form dialog)
        {
            if (CwPlatform.Silent)
                return DialogResult.OK;
            return dialog.ShowDialog(this);
        }
        public DialogResult ShowMessage(String message)
        {
            return MessageBox.Show(this, message);
        }
        public DialogResult ShowMessage(String message, String caption)
        {
            return MessageBox.Show(this, message, caption);
        }

        public DialogResult ShowMessage(String message, String caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(this, message, caption, buttons);
        }

        public DialogResult ShowMessage(String message, String caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(this, message, caption, buttons, icon);
        }

        /// <summary>
        /// Gets corrected bounds from FormPositions, truncated to int, and applies each one on its
        /// own. Left and top are applied only when they are not left of or above the virtual screen
        /// origin; width and height are applied only when they are at least -1.
        /// </summary>
        public void UpdateFormPositions()
        {
            var virtualScreenLeft = System.Windows.SystemParameters.VirtualScreenLeft;
            var virtualScreenTop = System.Windows.SystemParameters.VirtualScreenTop;

            var top = (int)FormPositions.UpdateTopPosition(Top, Height);
            var left = (int)FormPositions.UpdateLeftPosition(Left, Width);
            var height = (int)FormPositions.UpdateHeightPosition(Height);
            var width = (int)FormPositions.UpdateWidthPosition(Width);

            if (left >= virtualScreenLeft)
                Left = left;
            if (top >= virtualScreenTop)
                Top = top;
            if (width >= -1)
                Width = width;
            if (height >= -1)
                Height = height;
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        #region Designer
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.StatusStrip _StatusBar;
        internal System.Windows.Forms.Integration.ElementHost menuStrip;
        internal System.Windows.Controls.Menu wpfMenu;
        internal System.Windows.Forms.ToolStripContainer toolStripContainer;
        private Prisarix.Studio.Forms.SaveFormPosition saveFormPosition;
        /// <summary>
        /// Builds the WPF menu host, status bar, tool strip container and docking pane, with the
        /// docking pane placed inside the container's content panel. The closing, load and resize
        /// handlers are wired at the end.
        /// </summary>
        private void InitializeComponent()
        {
            saveFormPosition = new Prisarix.Studio.Forms.SaveFormPosition();
            saveFormPosition.OwnerForm = this;
            _StatusBar = new System.Windows.Forms.StatusStrip();
            menuStrip = new System.Windows.Forms.Integration.ElementHost();
            wpfMenu = new System.Windows.Controls.Menu();
            toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            Docking = new Prisarix.Studio.UI.Controls.DockingPane();
            toolStripContainer.ContentPanel.SuspendLayout();
            toolStripContainer.SuspendLayout();
            SuspendLayout();
            // 
            // _StatusBar
            // 
            _StatusBar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            _StatusBar.Location = new System.Drawing.Point(0, 544);
            _StatusBar.Name = "_StatusBar";
            _StatusBar.Size = new System.Drawing.Size(792, 22);
            _StatusBar.TabIndex = 1;
            // 
            // menuStrip
            // 
            menuStrip.Dock = System.Windows.Forms.DockStyle.Top;
            menuStrip.Location = new System.Drawing.Point(0, 0);
            menuStrip.Name = "menuStrip";
            menuStrip.Size = new System.Drawing.Size(792, 24);
            menuStrip.TabIndex = 2;
            menuStrip.Text = "menuStrip1";
            menuStrip.Child = wpfMenu;
            wpfMenu.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            wpfMenu.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            wpfMenu.Background = System.Windows.Media.Brushes.WhiteSmoke;
            // 
            // toolStripContainer
            // 
            toolStripContainer.ContentPanel.Controls.Add(Docking);
            toolStripContainer.ContentPanel.Size = new System.Drawing.Size(792, 495);
            toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            toolStripContainer.Location = new System.Drawing.Point(0, 24);
            toolStripContainer.Name = "toolStripContainer";
            toolStripContainer.Size = new System.Drawing.Size(792, 520);
            toolStripContainer.TabIndex = 3;
            toolStripContainer.Text = "toolStripContainer1";
            // 
            // Docking
            // 
            Docking.Dock = System.Windows.Forms.DockStyle.Fill;
            Docking.InnerControl = null;
            Docking.Location = new System.Drawing.Point(0, 0);
            Docking.Name = "Docking";
            Docking.Size = new System.Drawing.Size(792, 495);
            Docking.TabIndex = 0;
            // 
            // MainForm
            // 
            MinimumSize = new System.Drawing.Size(400, 300);
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(792, 566);
            Controls.Add(toolStripContainer);
            Controls.Add(_StatusBar);
            Controls.Add(menuStrip);
            Name = "MainForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Project Studio";
            FormClosing += MainForm_FormClosing;
            Load += MainForm_Load;
            Resize += MainForm_Resize;
            toolStripContainer.ContentPanel.ResumeLayout(false);
            toolStripContainer.ResumeLayout(false);
            toolStripContainer.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        void IMainForm.Activate()
        {
            Activate();
        }

        string IControl.Name
        {
            get => Name;
            set => Name = value;
        }

        bool IControl.Enabled
        {
            get => Enabled;
            set => Enabled = value;
        }
    }
}
