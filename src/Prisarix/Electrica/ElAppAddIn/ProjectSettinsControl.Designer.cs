using Prisarix.CAE.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.ElAppAddIn
{
	partial class ProjectSettinsControl
	{
		/// <summary> 
		/// Обязательная переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором компонентов

		/// <summary> 
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._propertyGridControl = new Prisarix.Studio.Forms.PropertyGridControl();
			this._mainPrjSettings = new Prisarix.Studio.Forms.PropertyGridControl();

			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.groupBox2);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
			this.splitContainer1.Size = new System.Drawing.Size(635, 351);
			this.splitContainer1.SplitterDistance = 324;
			this.splitContainer1.TabIndex = 3;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._propertyGridControl);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(307, 351);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = CaeProjectLocalizationDictionary.CableGrooveSettings.GetLocalizedString();
			// 
			// _propertyGridControl
			// 
			this._propertyGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._propertyGridControl.Location = new System.Drawing.Point(3, 16);
			this._propertyGridControl.SelectedObject = null;
			this._propertyGridControl.SelectedObjects = new object[0];
			this._propertyGridControl.ShowToolStrip = true;
			this._propertyGridControl.Name = "_propertyGridControl";
			this._propertyGridControl.Size = new System.Drawing.Size(301, 332);
			this._propertyGridControl.TabIndex = 0;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this._mainPrjSettings);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(324, 351);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = CaeProjectLocalizationDictionary.CableGrooveSettings.GetLocalizedString();

			// 
			// _mainPrjSettings
			// 
			this._mainPrjSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this._mainPrjSettings.Location = new System.Drawing.Point(3, 16);
			this._mainPrjSettings.SelectedObject = null;
			this._mainPrjSettings.SelectedObjects = new object[0];
			this._mainPrjSettings.ShowToolStrip = true;
			this._mainPrjSettings.Name = "_mainPrjSettings";
			this._mainPrjSettings.Size = new System.Drawing.Size(318, 332);
			this._mainPrjSettings.TabIndex = 0;
			// 
			// ProjectSettinsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "ProjectSettinsControl";
			this.Size = new System.Drawing.Size(635, 351);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.GroupBox groupBox1;

		private Prisarix.Studio.Forms.PropertyGridControl _propertyGridControl;
		private System.Windows.Forms.GroupBox groupBox2;

		private Prisarix.Studio.Forms.PropertyGridControl _mainPrjSettings;
	}
}
