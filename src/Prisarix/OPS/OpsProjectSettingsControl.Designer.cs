using System.ComponentModel;
using System.Windows.Forms;
using Prisarix.Platform.Localization;
namespace Prisarix.OPS
{
    public class OpsProjectSettingsControl : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public OpsProjectSettingsControl()
        {
            InitializeComponent();
        }

        public void SetManager(IOpsProjectSettingsService projectSettings)
        {
            _projectSettingsGridControl.SelectObject(projectSettings.ProjectSettingContainer.CommonProjectSettings);
            _multiLetterCodesGridControl.SelectObject(projectSettings.ProjectSettingContainer.MultiLetterSettings);
        }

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._projectSettingsGridControl = new Prisarix.Studio.Forms.PropertyGridControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._multiLetterCodesGridControl = new Prisarix.Studio.Forms.PropertyGridControl();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._projectSettingsGridControl);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(237, 327);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = global::Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.ОбщиеНастройкиПроектаУстройства.GetLocalizedString();
            // 
            // _projectSettingsGridControl
            // 
            this._projectSettingsGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._projectSettingsGridControl.HelpVisible = true;
            this._projectSettingsGridControl.Location = new System.Drawing.Point(3, 16);
            this._projectSettingsGridControl.Name = "_projectSettingsGridControl";
            this._projectSettingsGridControl.SelectedObject = null;
            this._projectSettingsGridControl.SelectedObjects = new object[0];
            this._projectSettingsGridControl.ShowToolStrip = true;
            this._projectSettingsGridControl.Size = new System.Drawing.Size(231, 308);
            this._projectSettingsGridControl.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer1.Size = new System.Drawing.Size(502, 327);
            this.splitContainer1.SplitterDistance = 237;
            this.splitContainer1.TabIndex = 1;
            // 
            // _multiLetterCodesGridControl
            // 
            this._multiLetterCodesGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._multiLetterCodesGridControl.HelpVisible = true;
            this._multiLetterCodesGridControl.Location = new System.Drawing.Point(3, 16);
            this._multiLetterCodesGridControl.Name = "_multiLetterCodesGridControl";
            this._multiLetterCodesGridControl.SelectedObject = null;
            this._multiLetterCodesGridControl.SelectedObjects = new object[0];
            this._multiLetterCodesGridControl.ShowToolStrip = true;
            this._multiLetterCodesGridControl.Size = new System.Drawing.Size(255, 308);
            this._multiLetterCodesGridControl.TabIndex = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._multiLetterCodesGridControl);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(261, 327);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = global::Prisarix.OPS.Localization.OpsCoreLocalizationDictionary.МногобуквенныеКодыУстройств.GetLocalizedString();
            // 
            // OpsProjectSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "OpsProjectSettingsControl";
            this.Size = new System.Drawing.Size(502, 327);
            this.groupBox1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private GroupBox groupBox1;
        private Prisarix.Studio.Forms.PropertyGridControl _projectSettingsGridControl;
        private SplitContainer splitContainer1;
        private GroupBox groupBox2;
        private Prisarix.Studio.Forms.PropertyGridControl _multiLetterCodesGridControl;
    }
}
