namespace Prisarix.CAE
{
    partial class TreePropertyPageForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code generated with designer

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._buttons = new Prisarix.Studio.Forms.Buttons();
            this._tree = new Prisarix.CAE.TreePropertyPage();
            this.SuspendLayout();
            // 
            // _buttons
            // 
            this._buttons.ButtonsFlags = ((Prisarix.Studio.Forms.ButtonsFlags)((Prisarix.Studio.Forms.ButtonsFlags.Buttons_OK | Prisarix.Studio.Forms.ButtonsFlags.Buttons_Cancel)));
            this._buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._buttons.Location = new System.Drawing.Point(0, 375);
            this._buttons.Name = "_buttons";
            this._buttons.Size = new System.Drawing.Size(648, 30);
            this._buttons.TabIndex = 1;
            // 
            // _tree
            // 
            this._tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tree.Location = new System.Drawing.Point(0, 0);
            this._tree.Name = "_tree";
            this._tree.Size = new System.Drawing.Size(648, 375);
            this._tree.TabIndex = 2;
            // 
            // TreePropertyPageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(648, 405);
            this.Controls.Add(this._tree);
            this.Controls.Add(this._buttons);
            this.MinimumSize = new System.Drawing.Size(656, 439);
            this.Name = "TreePropertyPageForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = global::Prisarix.Platform.Localization.LocalizationManager.Localize<Prisarix.PlatformLocalizationDictionary>(PlatformLocalizationDictionary.EditProperties);
            this.ResumeLayout(false);
        }

        #endregion

        private global::Prisarix.Studio.Forms.Buttons _buttons;
        private TreePropertyPage _tree;
	}
}
