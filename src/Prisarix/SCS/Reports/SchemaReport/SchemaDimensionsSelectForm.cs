/*
 * A modal dialog that hosts a configuration viewer. The caller hands it the settings and the last
 * selected name through SetData, shows it, then reads DialogResult and the viewer's selected
 * configuration. SelectBtn lets outside code enable or disable the Select button.
 */
using System.Windows.Forms;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.SCS.Reports.SchemaReport
{
    /// <summary>
    /// The dialog reports OK only through Select. Close gives Abort, which callers treat as no
    /// choice.
    /// </summary>
    public class SchemaDimensionsSelectForm : Form
    {
	    private System.ComponentModel.IContainer components;
	    private Button _closeBtn;
	    private Button _selectBtn;
	    private SaveFormPosition saveFormPosition;

	    public SchemaDimensionsSelectForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Created in InitializeComponent, so SetData relies on the constructor having run first.
        /// </summary>
        public CaeSchemaViewerControl ViewerControl { get; private set; }

        /// <summary>
        /// The viewer control sets this so that Select is available only while a configuration is
        /// selected.
        /// </summary>
        public bool SelectBtn
        {
            get => _selectBtn.Enabled;
            set => _selectBtn.Enabled = value;
        }

        private void _selectBtn_Click(object sender, System.EventArgs e)
        {
            // Set before Close because the caller treats only OK as a choice.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _closeBtn_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Abort;
            Close();
        }

        public void SetData(ISchemaReportSettings caeSchemaReportSettings, string lastSelected)
        {
            // The last selected name is passed through unchanged, and the viewer handles restoring
            // it.
            ViewerControl.SetData(caeSchemaReportSettings, lastSelected);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns saveFormPosition, so disposing it also releases that helper.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Select is the accept button but starts disabled, so Enter does nothing until a
        /// configuration is picked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._closeBtn = new Button();
            this._selectBtn = new Button();
            this.saveFormPosition = new SaveFormPosition(this.components);
            this.ViewerControl = new CaeSchemaViewerControl();
            this.ViewerControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // _closeBtn
            // 
            this._closeBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._closeBtn.Location = new System.Drawing.Point(646, 420);
            this._closeBtn.Name = "_closeBtn";
            this._closeBtn.Size = new System.Drawing.Size(75, 23);
            this._closeBtn.TabIndex = 1;
            this._closeBtn.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.CaseClose);
            this._closeBtn.UseVisualStyleBackColor = true;
            this._closeBtn.Click += new System.EventHandler(this._closeBtn_Click);
            // 
            // _selectBtn
            // 
            this._selectBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._selectBtn.Enabled = false;
            this._selectBtn.Location = new System.Drawing.Point(565, 420);
            this._selectBtn.Name = "_selectBtn";
            this._selectBtn.Size = new System.Drawing.Size(75, 23);
            this._selectBtn.TabIndex = 0;
            this._selectBtn.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.CaseSelect);
            this._selectBtn.UseVisualStyleBackColor = true;
            this._selectBtn.Click += new System.EventHandler(this._selectBtn_Click);
            this.AcceptButton = this._selectBtn;
            // 
            // saveFormPosition
            // 
            this.saveFormPosition.OwnerForm = this;
            // 
            // ViewerControl
            // 
            this.ViewerControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ViewerControl.Location = new System.Drawing.Point(2, 2);
            this.ViewerControl.Name = "ViewerControl";
            this.ViewerControl.Size = new System.Drawing.Size(719, 412);
            this.ViewerControl.TabIndex = 0;
            // 
            // SchemaDimensionsSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(724, 450);
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Controls.Add(this._selectBtn);
            this.Controls.Add(this._closeBtn);
            this.Controls.Add(this.ViewerControl);
            this.MinimizeBox = false;
            this.Name = "SchemaDimensionsSelectForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = WireCommonLocalizationDictionary.CaseSchemaSettings.GetLocalizedString();
            this.ViewerControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
