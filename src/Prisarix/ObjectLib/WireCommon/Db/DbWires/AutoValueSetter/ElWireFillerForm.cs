/*
 * Modal dialog where the user picks which wire parameters should be filled automatically. The
 * caller shows the form and, once it closes with OK, reads the eight boolean properties. Each
 * property reports the live state of one checkbox. Every box starts checked, so pressing OK
 * without changes selects all parameters. Because AcceptButton is the OK button, pressing Enter
 * confirms the dialog.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using System;
using System.Windows.Forms;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires.AutoValueSetter
{
    internal class ElWireFillerForm : Form
    {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private Button _okButton;
        private CheckBox _x0;
        private CheckBox _r0;
        private CheckBox _x1;
        private CheckBox _r1;
        private CheckBox _z0;
        private CheckBox _isol;
        private CheckBox _contact;
        private CheckBox _longCurrent;
        private Button _cancelBtn;

        public ElWireFillerForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read these only after the dialog returns OK; a cancelled dialog leaves the boxes in
        /// whatever state the user left them.
        /// </summary>
        public bool R1 => _r1.Checked;
        public bool R0 => _r0.Checked;
        public bool X1 => _x1.Checked;
        public bool X0 => _x0.Checked;
        /// <summary>
        /// Z reports the _z0 box.
        /// </summary>
        public bool Z => _z0.Checked;
        public bool Isol => _isol.Checked;
        public bool Contact => _contact.Checked;
        public bool LongCur => _longCurrent.Checked;

        private void _okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _cancelBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds both buttons and the eight checkboxes inside groupBox1, with every box Checked.
        /// The R1, X1, R0 and X0 boxes show literal captions, while all other captions come from
        /// the localization dictionaries.
        /// </summary>
        private void InitializeComponent()
        {
            groupBox1 = new GroupBox();
            _longCurrent = new CheckBox();
            _contact = new CheckBox();
            _isol = new CheckBox();
            _z0 = new CheckBox();
            _x0 = new CheckBox();
            _r0 = new CheckBox();
            _x1 = new CheckBox();
            _r1 = new CheckBox();
            _okButton = new Button();
            _cancelBtn = new Button();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBox1.Controls.Add(_longCurrent);
            groupBox1.Controls.Add(_contact);
            groupBox1.Controls.Add(_isol);
            groupBox1.Controls.Add(_z0);
            groupBox1.Controls.Add(_x0);
            groupBox1.Controls.Add(_r0);
            groupBox1.Controls.Add(_x1);
            groupBox1.Controls.Add(_r1);
            groupBox1.Location = new System.Drawing.Point(2, 1);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(333, 115);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СписокПараметровДляАвтоматическогоЗаполнения);
            // 
            // _longCurrent
            // 
            _longCurrent.AutoSize = true;
            _longCurrent.Checked = true;
            _longCurrent.CheckState = CheckState.Checked;
            _longCurrent.Location = new System.Drawing.Point(144, 90);
            _longCurrent.Name = "_longCurrent";
            _longCurrent.Size = new System.Drawing.Size(126, 17);
            _longCurrent.TabIndex = 7;
            _longCurrent.Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.ДлительноДоп_Ток);
            _longCurrent.UseVisualStyleBackColor = true;
            // 
            // _contact
            // 
            _contact.AutoSize = true;
            _contact.Checked = true;
            _contact.CheckState = CheckState.Checked;
            _contact.Location = new System.Drawing.Point(144, 67);
            _contact.Name = "_contact";
            _contact.Size = new System.Drawing.Size(92, 17);
            _contact.TabIndex = 6;
            _contact.Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.RКонтактов);
            _contact.UseVisualStyleBackColor = true;
            // 
            // _isol
            // 
            _isol.AutoSize = true;
            _isol.Checked = true;
            _isol.CheckState = CheckState.Checked;
            _isol.Location = new System.Drawing.Point(144, 44);
            _isol.Name = "_isol";
            _isol.Size = new System.Drawing.Size(123, 17);
            _isol.TabIndex = 5;
            _isol.Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.ТолщинаИзоляции);
            _isol.UseVisualStyleBackColor = true;
            // 
            // _z0
            // 
            _z0.AutoSize = true;
            _z0.Checked = true;
            _z0.CheckState = CheckState.Checked;
            _z0.Location = new System.Drawing.Point(144, 19);
            _z0.Name = "_z0";
            _z0.Size = new System.Drawing.Size(86, 17);
            _z0.TabIndex = 4;
            _z0.Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Zфаза_ноль);
            _z0.UseVisualStyleBackColor = true;
            // 
            // _x0
            // 
            _x0.AutoSize = true;
            _x0.Checked = true;
            _x0.CheckState = CheckState.Checked;
            _x0.Location = new System.Drawing.Point(11, 90);
            _x0.Name = "_x0";
            _x0.Size = new System.Drawing.Size(39, 17);
            _x0.TabIndex = 3;
            _x0.Text = "X0";
            _x0.UseVisualStyleBackColor = true;
            // 
            // _r0
            // 
            _r0.AutoSize = true;
            _r0.Checked = true;
            _r0.CheckState = CheckState.Checked;
            _r0.Location = new System.Drawing.Point(11, 67);
            _r0.Name = "_r0";
            _r0.Size = new System.Drawing.Size(40, 17);
            _r0.TabIndex = 2;
            _r0.Text = "R0";
            _r0.UseVisualStyleBackColor = true;
            // 
            // _x1
            // 
            _x1.AutoSize = true;
            _x1.Checked = true;
            _x1.CheckState = CheckState.Checked;
            _x1.Location = new System.Drawing.Point(11, 42);
            _x1.Name = "_x1";
            _x1.Size = new System.Drawing.Size(39, 17);
            _x1.TabIndex = 1;
            _x1.Text = "X1";
            _x1.UseVisualStyleBackColor = true;
            // 
            // _r1
            // 
            _r1.AutoSize = true;
            _r1.Checked = true;
            _r1.CheckState = CheckState.Checked;
            _r1.Location = new System.Drawing.Point(11, 19);
            _r1.Name = "_r1";
            _r1.Size = new System.Drawing.Size(40, 17);
            _r1.TabIndex = 0;
            _r1.Text = "R1";
            _r1.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            _okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _okButton.Location = new System.Drawing.Point(179, 122);
            _okButton.Name = "_okButton";
            _okButton.Size = new System.Drawing.Size(75, 23);
            _okButton.TabIndex = 1;
            _okButton.Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Задать);
            _okButton.UseVisualStyleBackColor = true;
            _okButton.Click += _okButton_Click;
            // 
            // _cancelBtn
            // 
            _cancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _cancelBtn.Location = new System.Drawing.Point(260, 122);
            _cancelBtn.Name = "_cancelBtn";
            _cancelBtn.Size = new System.Drawing.Size(75, 23);
            _cancelBtn.TabIndex = 2;
            _cancelBtn.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Отмена);
            _cancelBtn.UseVisualStyleBackColor = true;
            _cancelBtn.Click += _cancelBtn_Click;
            // 
            // ElWireFillerForm
            // 
            AcceptButton = _okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(337, 149);
            Controls.Add(_cancelBtn);
            Controls.Add(_okButton);
            Controls.Add(groupBox1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ElWireFillerForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.АвтоматическоеЗаполнениеПараметров);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);

        }
    }
}
