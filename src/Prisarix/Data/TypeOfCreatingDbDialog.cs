/*
 * A small form that asks whether to create the default database or to point at an existing one.
 * The answer comes back through DialogResult, with No for the default and OK for an existing
 * database. The captions are localized once, when the form is built.
 */
using System;
using System.ComponentModel;
using Prisarix.Utils;
using System.Drawing;
using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Localization;
using Description = System.Windows.Forms.Label;

namespace Prisarix.Data
{
    public class TypeOfCreatingDbDialog : System.Windows.Forms.Form
    {
        #region Fields 

        private System.ComponentModel.IContainer components;
        private Description label1;
        private System.Windows.Forms.Button _defaultBtn;
        private System.Windows.Forms.Button _customBtn;

        #endregion Fields

        public TypeOfCreatingDbDialog()
        {
            this.InitializeComponent();
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void _defaultBtn_Click(object sender, EventArgs e)
        {
            // The default choice is reported as No, so callers can tell it apart from closing the
            // window, which gives Cancel under ShowDialog.
            DialogResult = System.Windows.Forms.DialogResult.No;
            Close();
        }

        private void _customBtn_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls use fixed pixel positions with font-based auto scaling, and the localized texts
        /// are fetched only here, so a later language switch does not reach an open form.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Description();
            this._defaultBtn = new System.Windows.Forms.Button();
            this._customBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(366, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = DataBaseLocalizationDictionary.СоздатьБазуДанныхПоУмолчаниюИлиУказатьСуществующуюБазу_.GetLocalizedString();
            this.label1.Click += new EventHandler(this.label1_Click);
            // 
            // _defaultBtn
            // 
            this._defaultBtn.Location = new Point(195, 44);
            this._defaultBtn.Name = "_defaultBtn";
            this._defaultBtn.Size = new Size(90, 23);
            this._defaultBtn.TabIndex = 1;
            this._defaultBtn.Text = StudioKitLocalizationDictionary.ПоУмолчанию.GetLocalizedString();
            this._defaultBtn.UseVisualStyleBackColor = true;
            this._defaultBtn.Click += new EventHandler(this._defaultBtn_Click);
            // 
            // _customBtn
            // 
            this._customBtn.Location = new Point(291, 44);
            this._customBtn.Name = "_customBtn";
            this._customBtn.Size = new Size(90, 23);
            this._customBtn.TabIndex = 2;
            this._customBtn.Text = DataBaseLocalizationDictionary.Указать.GetLocalizedString();
            this._customBtn.UseVisualStyleBackColor = true;
            this._customBtn.Click += new EventHandler(this._customBtn_Click);
            // 
            // TypeOfCreatingDbDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new Size(385, 75);
            this.MinimumSize = new Size(300, 75);
            this.Controls.Add(this._customBtn);
            this.Controls.Add(this._defaultBtn);
            this.Controls.Add(this.label1);
            this.Name = "TypeOfCreatingDbDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = DataBaseLocalizationDictionary.СозданиеБазыПроекта.GetLocalizedString();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
