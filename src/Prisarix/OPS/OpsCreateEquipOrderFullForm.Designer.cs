using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Module;
using Prisarix.Platform.Localization;
namespace Prisarix.OPS
{
    sealed class OpsCreateEquipOrderFullForm : Form
    {
        private readonly OpsCreateEquipOrder _service;
        private IContainer components = null;

        internal enum DlgResult
        {
            CHOOSE_DEVICE,
            CHOOSE_SLAVE,
            CREATE_ORDER,
            RESET_SLAVE,
            CLOSE,
        }
        internal DlgResult FormResult { get; set; } = DlgResult.CLOSE;

        public OpsCreateEquipOrderFullForm(OpsCreateEquipOrder service)
        {
            this.InitializeComponent();

            this._service = service;

            this._treeControl.Filter = this.TreeFilter;
            this.ShowInTaskbar = true;
        }

        internal void SetControlDevices(IReadOnlyList<IEquipOrderable> devices)
        {
            foreach (var device in devices)
            {
                this._controlDevicesCB.Items.Add(new ComboWrapper(device));
            }
        }

        private bool TreeFilter(Prisarix.Studio.Tree.IItem item)
        {
            if (item is not Prisarix.Studio.Tree.ItemContainer c)
                return true;

            // выбранный шлейф
            if(c.ContainerOwner is IEquipOrderable)
                return true;

            if (c.ContainerOwner is not IOpsSlotSocket socket)
                return false;

            return !socket.IsInput;
        }

        private void _closeBtn_Click(object sender, EventArgs e)
        {
            this.FormResult = DlgResult.CLOSE;
            this.Close();
        }

        class ComboWrapper
        {
            public IEquipOrderable Device { get; }

            public ComboWrapper(IEquipOrderable device) 
            {
                this.Device = device;
            }

            public override string ToString()
            {
                return this.Device.TitleName;
            }
        }

        private void _chooseDeviceBtn_Click(object sender, EventArgs e)
        {
            this.FormResult = DlgResult.CHOOSE_DEVICE;
            this.Close();
        }

        private void _chooseSlave_Click(object sender, EventArgs e)
        {
            this.FormResult = DlgResult.CHOOSE_SLAVE;
            this.Close();
        }

        private void _createOrder_Click(object sender, EventArgs e)
        {
            this.FormResult = DlgResult.CREATE_ORDER;
            this.Close();
        }

        internal void SelectDevice(IEquipOrderable device)
        {
            this.ResetForm();

            if (device is null)
                return;

            foreach (ComboWrapper item in this._controlDevicesCB.Items)
            {
                if (item is null)
                    continue;

                if (item.Device.AcId == device.AcId)
                {
                    this._controlDevicesCB.SelectedItem = item;

                    break;
                }
            }
        }

        internal void SelectDevice(IEquipOrderable device, Acad.GlobalId selectedItemInTree, IOpsDevice slaveDevice)
        {
            this.SelectDevice(device);

            if (selectedItemInTree.IsNull)
                return;

            foreach (var item in device.GetChildren<Acad.IAcadObject>())
            {
                if (item.AcId == selectedItemInTree)
                {
                    this._treeControl.SelectedItem = item;
                    break;
                }
            }

            if (slaveDevice is not null)
                this.SetSlaveDevice(slaveDevice);
        }

        private void ResetForm()
        {
            this._treeControl.ClearTree();
            this._chooseSlave.Enabled = false;
            this._createOrder.Enabled = false;
        }

        private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
        {
            this._chooseSlave.Enabled = false;
            this._createOrder.Enabled = false;
            this._service.PrevSelectedItemInTree = default;

            var item = this._treeControl.SelectedItem;
            if (item is null)
                return;

            this._service.PrevSelectedItemInTree = item.AcId;

            if (item is IOpsSlotSocket)
            {
                this._chooseSlave.Enabled = true;
                this._createOrder.Enabled = true;
            }

            this._slaveTitleTextBox.Text = string.Empty;
        }

        internal void SetSlaveDevice(IOpsDevice slaveDevice)
        {
            this._slaveTitleTextBox.Text = slaveDevice.TitleName;
        }

        private void _resetBtn_Click(object sender, EventArgs e)
        {
            this._service.SlaveDeviceId = default;
            this._slaveTitleTextBox.Text = string.Empty;
        }

        private void _controlDevicesCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._controlDevicesCB.SelectedItem is not ComboWrapper device)
                return;

            this.ResetForm();
            this._service.SelectNewDevice(device.Device);

            this._treeControl.AddRoot(device.Device);
            this._treeControl.ExpandAll();
        }

        private void OpsCreateEquipOrderFullForm_Load(object sender, EventArgs e)
        {
            this.FormResult = DlgResult.CLOSE;
        }

        private Prisarix.Studio.Forms.SaveFormPosition _saveFormPosition;
        private System.Windows.Forms.ComboBox _controlDevicesCB;
        private System.Windows.Forms.GroupBox groupBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._treeControl = new Prisarix.CAE.GUI.TreeAcadObject.AcadObjectTreeControl();
            this._chooseDeviceBtn = new System.Windows.Forms.Button();
            this._slaveTitleTextBox = new System.Windows.Forms.TextBox();
            this._chooseSlave = new System.Windows.Forms.Button();
            this._createOrder = new System.Windows.Forms.Button();
            this._closeBtn = new System.Windows.Forms.Button();
            this._resetBtn = new System.Windows.Forms.Button();
            this._groupBox = new System.Windows.Forms.GroupBox();
            this._controlDevicesCB = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._saveFormPosition = new Prisarix.Studio.Forms.SaveFormPosition(this.components);
            this._groupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _treeControl
            // 
            this._treeControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._treeControl.Filter = null;
            this._treeControl.Location = new System.Drawing.Point(8, 48);
            this._treeControl.Name = "_treeControl";
            this._treeControl.SelectedItem = null;
            this._treeControl.ShowImages = true;
            this._treeControl.ShowItemImage = false;
            this._treeControl.Size = new System.Drawing.Size(336, 252);
            this._treeControl.TabIndex = 2;
            this._treeControl.SelectedItemChanged += new System.EventHandler(this._treeControl_SelectedItemChanged);
            // 
            // _chooseDeviceBtn
            // 
            this._chooseDeviceBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._chooseDeviceBtn.Location = new System.Drawing.Point(224, 17);
            this._chooseDeviceBtn.Name = "_chooseDeviceBtn";
            this._chooseDeviceBtn.Size = new System.Drawing.Size(120, 23);
            this._chooseDeviceBtn.TabIndex = 1;
            this._chooseDeviceBtn.Text = global::Prisarix.OPS.Localization.OpsCoreLocalizationDictionary.ВыбратьУстройство.GetLocalizedString();
            this._chooseDeviceBtn.UseVisualStyleBackColor = true;
            this._chooseDeviceBtn.Click += new System.EventHandler(this._chooseDeviceBtn_Click);
            // 
            // _slaveTitleTextBox
            // 
            this._slaveTitleTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._slaveTitleTextBox.Enabled = false;
            this._slaveTitleTextBox.Location = new System.Drawing.Point(6, 19);
            this._slaveTitleTextBox.Name = "_slaveTitleTextBox";
            this._slaveTitleTextBox.Size = new System.Drawing.Size(120, 20);
            this._slaveTitleTextBox.TabIndex = 0;
            // 
            // _chooseSlave
            // 
            this._chooseSlave.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._chooseSlave.Enabled = false;
            this._chooseSlave.Location = new System.Drawing.Point(131, 17);
            this._chooseSlave.Name = "_chooseSlave";
            this._chooseSlave.Size = new System.Drawing.Size(136, 23);
            this._chooseSlave.TabIndex = 1;
            this._chooseSlave.Text = global::Prisarix.OPS.Localization.OpsCoreLocalizationDictionary.ВыбратьТочкуВставки.GetLocalizedString();
            this._chooseSlave.UseVisualStyleBackColor = true;
            this._chooseSlave.Click += new System.EventHandler(this._chooseSlave_Click);
            // 
            // _createOrder
            // 
            this._createOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._createOrder.Enabled = false;
            this._createOrder.Location = new System.Drawing.Point(135, 369);
            this._createOrder.Name = "_createOrder";
            this._createOrder.Size = new System.Drawing.Size(136, 23);
            this._createOrder.TabIndex = 0;
            this._createOrder.Text = global::Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary.Создать.GetLocalizedString();
            this._createOrder.UseVisualStyleBackColor = true;
            this._createOrder.Click += new System.EventHandler(this._createOrder_Click);
            // 
            // _closeBtn
            // 
            this._closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._closeBtn.Location = new System.Drawing.Point(273, 369);
            this._closeBtn.Name = "_closeBtn";
            this._closeBtn.Size = new System.Drawing.Size(75, 23);
            this._closeBtn.TabIndex = 1;
            this._closeBtn.Text = Prisarix.Platform.Localization.LocalizationManager.Localize(Prisarix.PlatformLocalizationDictionary.Закрыть);
            this._closeBtn.UseVisualStyleBackColor = true;
            this._closeBtn.Click += new System.EventHandler(this._closeBtn_Click);
            // 
            // _resetBtn
            // 
            this._resetBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._resetBtn.Location = new System.Drawing.Point(269, 17);
            this._resetBtn.Name = "_resetBtn";
            this._resetBtn.Size = new System.Drawing.Size(75, 23);
            this._resetBtn.TabIndex = 2;
            this._resetBtn.Text = global::Prisarix.OPS.Localization.OpsCoreLocalizationDictionary.Сбросить.GetLocalizedString();
            this._resetBtn.UseVisualStyleBackColor = true;
            this._resetBtn.Click += new System.EventHandler(this._resetBtn_Click);
            // 
            // _groupBox
            // 
            this._groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._groupBox.Controls.Add(this._controlDevicesCB);
            this._groupBox.Controls.Add(this._treeControl);
            this._groupBox.Controls.Add(this._chooseDeviceBtn);
            this._groupBox.Location = new System.Drawing.Point(4, 2);
            this._groupBox.Name = "_groupBox";
            this._groupBox.Size = new System.Drawing.Size(350, 306);
            this._groupBox.TabIndex = 7;
            this._groupBox.TabStop = false;
            this._groupBox.Text = global::Prisarix.OPS.Localization.OpsCoreLocalizationDictionary.ВыборШлейфаДляЗаданияПорядка.GetLocalizedString();
            // 
            // _controlDevicesCB
            // 
            this._controlDevicesCB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._controlDevicesCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._controlDevicesCB.FormattingEnabled = true;
            this._controlDevicesCB.Location = new System.Drawing.Point(6, 19);
            this._controlDevicesCB.Name = "_controlDevicesCB";
            this._controlDevicesCB.Size = new System.Drawing.Size(206, 21);
            this._controlDevicesCB.TabIndex = 0;
            this._controlDevicesCB.SelectedIndexChanged += new System.EventHandler(this._controlDevicesCB_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this._slaveTitleTextBox);
            this.groupBox1.Controls.Add(this._chooseSlave);
            this.groupBox1.Controls.Add(this._resetBtn);
            this.groupBox1.Location = new System.Drawing.Point(4, 314);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(351, 49);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = global::Prisarix.OPS.Localization.OpsCoreLocalizationDictionary.ВыборУстройства_ПослеКоторогоНужноЗадатьПорядок.GetLocalizedString();
            // 
            // _saveFormPosition
            // 
            this._saveFormPosition.OwnerForm = this;
            // 
            // OpsCreateEquipOrderFullForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(358, 401);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._groupBox);
            this.Controls.Add(this._closeBtn);
            this.Controls.Add(this._createOrder);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(366, 376);
            this.Name = "OpsCreateEquipOrderFullForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = global::Prisarix.OPS.Localization.OpsCoreLocalizationDictionary.СозданиеПорядкаПодключенияУстройств.GetLocalizedString();
            this.Load += new System.EventHandler(this.OpsCreateEquipOrderFullForm_Load);
            this._groupBox.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Prisarix.CAE.GUI.TreeAcadObject.AcadObjectTreeControl _treeControl;
        private Button _chooseDeviceBtn;
        private System.Windows.Forms.TextBox _slaveTitleTextBox;
        private System.Windows.Forms.Button _chooseSlave;
        private System.Windows.Forms.Button _createOrder;
        private System.Windows.Forms.Button _closeBtn;
        private System.Windows.Forms.Button _resetBtn;
        private System.Windows.Forms.GroupBox _groupBox;
    }
}
