/*
 * Modal dialog that asks whether to fill R, X or both for automats. OK and Cancel set DialogResult
 * and close the form. The R and X properties expose the two checkbox states, and both boxes start
 * checked.
 */
using System;
using System.Windows.Forms;

using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.AutoDbValueSetter.AutoFieldFiller
{
    public class ElAutomatAutoFillerForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button _okBtn;
        private Button _cancelBtn;
        private GroupBox groupBox1;
        private CheckBox _x;
        private CheckBox _r;

        public ElAutomatAutoFillerForm()
        {
            InitializeComponent();
        }

        private void _cancelBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void _okBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// These read the checkboxes directly, so the caller must query them before disposing the
        /// form.
        /// </summary>
        internal bool R { get { return _r.Checked; } }
        internal bool X { get { return _x.Checked; } }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region InitializeComponent

        private void InitializeComponent()
        {
            this._okBtn = new System.Windows.Forms.Button();
            this._cancelBtn = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._x = new System.Windows.Forms.CheckBox();
            this._r = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _okBtn
            // 
            this._okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._okBtn.Location = new System.Drawing.Point(181, 39+85+1);
            this._okBtn.Name = "_okBtn";
            this._okBtn.Size = new System.Drawing.Size(75, 23);
            this._okBtn.TabIndex = 0;
            this._okBtn.Text = WireCommonLocalizationDictionary.Ок.GetLocalizedString();
            this._okBtn.UseVisualStyleBackColor = true;
            this._okBtn.Click += new System.EventHandler(this._okBtn_Click);
            // 
            // _cancelBtn
            // 
            this._cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelBtn.Location = new System.Drawing.Point(262, 39+85+1);
            this._cancelBtn.Name = "_cancelBtn";
            this._cancelBtn.Size = new System.Drawing.Size(75, 23);
            this._cancelBtn.TabIndex = 1;
            this._cancelBtn.Text = PlatformLocalizationDictionary.Отмена.Localize();
            this._cancelBtn.UseVisualStyleBackColor = true;
            this._cancelBtn.Click += new System.EventHandler(this._cancelBtn_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this._x);
            this.groupBox1.Controls.Add(this._r);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(334, 116);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = WireCommonLocalizationDictionary.ПараметрыAбсорции.GetLocalizedString();
            // 
            // _x
            // 
            this._x.AutoSize = true;
            this._x.Checked = true;
            this._x.CheckState = System.Windows.Forms.CheckState.Checked;
            this._x.Location = new System.Drawing.Point(9, 42);
            this._x.Name = "_x";
            this._x.Size = new System.Drawing.Size(33, 17);
            this._x.TabIndex = 3;
            this._x.Text = "X";
            this._x.UseVisualStyleBackColor = true;
            // 
            // _r
            // 
            this._r.AutoSize = true;
            this._r.Checked = true;
            this._r.CheckState = System.Windows.Forms.CheckState.Checked;
            this._r.Location = new System.Drawing.Point(9, 19);
            this._r.Name = "_r";
            this._r.Size = new System.Drawing.Size(34, 17);
            this._r.TabIndex = 2;
            this._r.Text = "R";
            this._r.UseVisualStyleBackColor = true;
            // 
            // ElAutomatAutoFillerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 151);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._cancelBtn);
            this.Controls.Add(this._okBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(345, 183);
            this.Name = "ElAutomatAutoFillerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = WireCommonLocalizationDictionary.ПодстановкаЗначенийАвтомат.GetLocalizedString();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion  // InitializeComponent
        #endregion  // Windows Form Designer generated code
    }
}
