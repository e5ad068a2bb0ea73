/*
 * A dialog that hosts caller-supplied controls on titled tabs above a close button; callers add
 * pages with AddTab and can later look up a page's control again by its title.
 */
#nullable disable
using Prisarix.Platform.Localization;
using System;
using System.Windows.Forms;

namespace Prisarix.CAE
{
    public sealed class CaeTabForm : Form
    {
        public CaeTabForm()
        {
            this.InitializeComponent();
            this.ShowInTaskbar = true;
            // Making the close button the cancel button lets Escape close the form; the line above
            // overrides the ShowInTaskbar false set in InitializeComponent.
            this.CancelButton = _closeButton;
        }

        public void AddTab(string text, Control control)
        {
            Studio.Forms.Browser.TabPage page = new Studio.Forms.Browser.TabPage(text, control);
            _tabControl.TabPages.Add(page);
        }

        /// <summary>
        /// Returns the control of the first tab whose title equals the text exactly, or null when
        /// none matches.
        /// </summary>
        public Control GetTabControl(string text)
        {
            foreach (var item in _tabControl.TabPages)
            {
                if (item is Studio.Forms.Browser.TabPage page && page.Title == text)
                    return page.Control;
            }
            return null;
        }

        private void _closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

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
            this._closeButton = new System.Windows.Forms.Button();
            this._tabControl = new Prisarix.Studio.Forms.Browser.TabControl();
            this.SuspendLayout();
            // 
            // _closeButton
            // 
            this._closeButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this._closeButton.Location = new System.Drawing.Point(576, 414);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(75, 23);
            this._closeButton.TabIndex = 1;
            this._closeButton.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Close);
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += this._closeButton_Click;
            // 
            // _tabControl
            // 
            this._tabControl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this._tabControl.IDEPixelArea = true;
            this._tabControl.IDEPixelBorder = false;
            this._tabControl.Location = new System.Drawing.Point(3, 3);
            this._tabControl.Name = "_tabControl";
            this._tabControl.Size = new System.Drawing.Size(648, 405);
            this._tabControl.TabIndex = 2;
            // 
            // CaeTabForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(655, 442);
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Controls.Add(this._tabControl);
            this.Controls.Add(this._closeButton);
            this.Name = "CaeTabForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Topic);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _closeButton;
        private Studio.Forms.Browser.TabControl _tabControl;
    }
}
