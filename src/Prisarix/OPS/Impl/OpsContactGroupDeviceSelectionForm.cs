/*
 * Modal dialog that lists slot sockets with their attached devices, plus a group of bus boxes, and
 * lets the user pick one device. SetData rebuilds the tree. Selecting a device wrapper enables OK
 * and stores that device in SelectedDevice, while any other node clears it. OK and Cancel set
 * DialogResult and close the dialog, so the caller reads SelectedDevice after ShowDialog returns
 * OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.Impl
{
    internal class OpsContactGroupDeviceSelectionForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Studio.Forms.TreeControl _treeControl;
        private Studio.Forms.SaveFormPosition _saveFormPosition;
        private Button _chooseBtn;
        private Button _cancelBtn;

        public OpsContactGroupDeviceSelectionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears the tree and refills it on each call. Each socket becomes a root. Its children
        /// are its owning node, when that is an IOpsDevice, followed by the parent of each slave
        /// that is an IOpsDevice. Owners and slaves of any other type are skipped.
        /// </summary>
        public void SetData([NotNull] IEnumerable<IOpsSlotSocket> devList, [NotNull] List<IOpsBusBox> boxes)
        {
            _treeControl.ClearTree();
            foreach (IOpsSlotSocket operableSlotSocket in devList)
            {
                var item = new SocketWrp(operableSlotSocket);
                if (operableSlotSocket.MainAcadNodeOwner is IOpsDevice device)
                {
                    var dev = new OpsObjectWrapper(device);
                    item.Children.Add(dev);
                }
                for (var i = 0; i < operableSlotSocket.Slaves.Count; i++)
                {
                    if (operableSlotSocket.Slaves[i].ParentObject is IOpsDevice deviceChild)
                    {
                        OpsObjectWrapper dev = new OpsObjectWrapper(deviceChild);
                        item.Children.Add(dev);
                    }
                }
                _treeControl.AddRoot(item);
            }
            // An empty list adds no bus box root. The group takes its image from boxes[0], so this
            // check also protects that index.
            if (boxes.Count != 0)
            {
                var boxItem = new ItemCompositeSingleImage(boxes[0].Image) { Text = WireCommonLocalizationDictionary.BusBoxes.GetLocalizedString() };
                foreach (IOpsBusBox box in boxes)
                {
                    var partWrp = new OpsObjectWrapper(box);
                    boxItem.Children.Add(partWrp);
                }
                _treeControl.AddRoot(boxItem);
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
            // Socket roots and the bus box group node are not OpsObjectWrapper instances, so
            // selecting them disables OK and clears the selection.
            if (_treeControl.SelectedItem is not OpsObjectWrapper item)
            {
                _chooseBtn.Enabled = false;
                SelectedDevice = null;
                return;
            }
            _chooseBtn.Enabled = true;
            SelectedDevice = item.Device;
        }

        public IBusDevice? SelectedDevice { get; set; }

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
            Name = "OpsContactGroupDeviceSelectionForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = ObjectLibOpsLocalizationDictionary.DeviceSelection.GetLocalizedString();
            ResumeLayout(false);
        }

        /// <summary>
        /// Tree node that shows a socket's image and title. It keeps no reference to the socket, so
        /// a socket node can never become the chosen result.
        /// </summary>
        private sealed class SocketWrp : ItemCompositeSingleImage
        {
            public SocketWrp(IOpsSlotSocket slotSocket) : base(slotSocket.Image)
            {
                Text = slotSocket.TitleName;
            }
        }
    }
}
