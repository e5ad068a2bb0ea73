/*
 * Modal dialog for picking a free slot socket. Each given bus device becomes a root with its slot
 * sockets as children, and sockets whose ids appear in the used list are colored green. Selecting
 * a socket that is not in that list enables OK and stores it in SelectedSocket. Selecting a device
 * or a used socket clears it. SetData has to run before any selection, because the selection
 * handler reads the used list that SetData stores.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.OPS.Impl
{
    public class OpsServeTrainSelectionForm : Form
    {
        /// <summary>
        /// Holds the same list instance that was passed to SetData, not a copy. If the caller
        /// changes that list later, it changes which sockets can be chosen.
        /// </summary>
        private List<GlobalId> _usedSockets;
        private System.ComponentModel.IContainer components;
        private Studio.Forms.TreeControl _treeControl;
        private Studio.Forms.SaveFormPosition _saveFormPosition;
        private Button _chooseBtn;
        private Button _cancelBtn;

        public OpsServeTrainSelectionForm()
        {
            InitializeComponent();
        }

        public void SetData(IEnumerable<IBusDevice> devList, List<GlobalId> usedSocket)
        {
            _treeControl.ClearTree();
            _usedSockets = usedSocket;
            foreach (IBusDevice operableShell in devList)
            {
                var shell = new OpsObjectWrapper(operableShell);
                foreach (IOpsSlotSocket operableSlotSocket in operableShell.GetChildren<IOpsSlotSocket>())
                {
                    var slotSocketWrp = new SocketWrp(operableSlotSocket);
                    shell.Children.Add(slotSocketWrp);
                    // Used sockets stay in the tree and are only colored green, so the user can
                    // still see them even though they cannot be chosen.
                    if (usedSocket.Contains(operableSlotSocket.AcId))
                    {
                        slotSocketWrp.TextColor = CwColors.Green;
                    }
                }
                _treeControl.AddRoot(shell);
            }
            _treeControl.ExpandAll();
        }

        private void _cancelBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void _chooseBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
        {
            // Because of short-circuit evaluation, the used-list lookup runs only for socket
            // nodes. Example: when a socket's AcId is in the used list, OK stays disabled and
            // SelectedSocket stays null.
            if (_treeControl.SelectedItem is not SocketWrp item || _usedSockets.Contains(item.SlotSocket.AcId))
            {
                _chooseBtn.Enabled = false;
                SelectedSocket = null;
                return;
            }
            _chooseBtn.Enabled = true;
            SelectedSocket = item.SlotSocket;
        }

        public IOpsSlotSocket? SelectedSocket { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _treeControl = new Studio.Forms.TreeControl();
            _saveFormPosition = new Studio.Forms.SaveFormPosition(components);
            _chooseBtn = new Button();
            _cancelBtn = new Button();
            SuspendLayout();

            _saveFormPosition.OwnerForm = this;

            _chooseBtn.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            _chooseBtn.Enabled = false;
            _chooseBtn.Location = new Point(361, 360);
            _chooseBtn.Name = "_chooseBtn";
            _chooseBtn.Size = new Size(75, 23);
            _chooseBtn.TabIndex = 7;
            _chooseBtn.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Ok);
            _chooseBtn.UseVisualStyleBackColor = true;
            _chooseBtn.Click += _chooseBtn_Click;
            _cancelBtn.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            _cancelBtn.Location = new Point(442, 360);
            _cancelBtn.Name = "_cancelBtn";
            _cancelBtn.Size = new Size(75, 23);
            _cancelBtn.TabIndex = 6;
            _cancelBtn.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Cancel);
            _cancelBtn.UseVisualStyleBackColor = true;
            _cancelBtn.Click += _cancelBtn_Click;

            _treeControl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            _treeControl.EditTextOnF2 = false;
            _treeControl.Location = new Point(1, 1);
            _treeControl.Name = "_treeControl";
            _treeControl.PropertyGrid = null;
            _treeControl.SelectionMode = Studio.Forms.SelectionModeEnum.Single;
            _treeControl.ShowColapseChildrenButton = false;
            _treeControl.ShowImages = true;
            _treeControl.ShowItemImage = false;
            _treeControl.ShowNodeToolTips = true;
            _treeControl.Size = new Size(516, 353);
            _treeControl.Sorting = Studio.WPF.TreeControl.SortOrder.None;
            _treeControl.SortTable = null;
            _treeControl.TabIndex = 5;
            _treeControl.CheckBoxes = true;
            _treeControl.SelectedItemChanged += _treeControl_SelectedItemChanged;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(520, 388);
            MinimumSize = new Size(300, 200);
            Controls.Add(_chooseBtn);
            Controls.Add(_cancelBtn);
            Controls.Add(_treeControl);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OpsServeTrainSelectionForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = ObjectLibOpsLocalizationDictionary.DeviceSelection.GetLocalizedString();
            ResumeLayout(false);
        }

        private sealed class SocketWrp : ItemCompositeSingleImage
        {
            public SocketWrp(IOpsSlotSocket slotSocket) : base(slotSocket.Image)
            {
                Text = slotSocket.TitleName;
                // Kept so that the selection handler can return the socket behind the chosen node.
                SlotSocket = slotSocket;
            }

            public IOpsSlotSocket SlotSocket { get; }
        }
    }
}
