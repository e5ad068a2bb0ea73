using System.Windows.Forms;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.WireCommon.GUI
{
    partial class SelectingCableSlaveForm
    {
        private System.ComponentModel.IContainer components;
        private ListBox _listBox;
        private Button _okBtn;
        private Button _noBtn;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _listBox = new ListBox();
            _okBtn = new Button();
            _noBtn = new Button();
            SuspendLayout();
            // 
            // _listBox
            // 
            _listBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom
                              | AnchorStyles.Left | AnchorStyles.Right;
            _listBox.FormattingEnabled = true;
            _listBox.Location = new System.Drawing.Point(2, 3);
            _listBox.Name = "_listBox";
            _listBox.Size = new System.Drawing.Size(278, 238);
            _listBox.TabIndex = 0;
            _listBox.SelectedIndexChanged += _listBox_SelectedIndexChanged;
            // 
            // _okBtn
            // 
            _okBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _okBtn.Enabled = false;
            _okBtn.Location = new System.Drawing.Point(124, 252);
            _okBtn.Name = "_okBtn";
            _okBtn.Size = new System.Drawing.Size(75, 23);
            _okBtn.TabIndex = 1;
            _okBtn.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Ok);
            _okBtn.UseVisualStyleBackColor = true;
            _okBtn.Click += _okBtn_Click;
            // 
            // _noBtn
            // 
            _noBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _noBtn.Location = new System.Drawing.Point(205, 252);
            _noBtn.Name = "_noBtn";
            _noBtn.Size = new System.Drawing.Size(75, 23);
            _noBtn.TabIndex = 2;
            _noBtn.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Cancel);
            _noBtn.UseVisualStyleBackColor = true;
            _noBtn.Click += _noBtn_Click;
            // 
            // SelectingCableSlaveForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(283, 277);
            Controls.Add(_noBtn);
            Controls.Add(_okBtn);
            Controls.Add(_listBox);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "SelectingCableSlaveForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = WireCommonLocalizationDictionary.SelectCableSlave.GetLocalizedString();
            ResumeLayout(false);
        }
    }
}
