/*
 * A modal dialog that shows the values of an enum type as a checklist and returns the checked
 * values through Result. The OK button closes the dialog with DialogResult.OK. The enum type must
 * be passed to the constructor. The parameterless constructor is marked obsolete as an error, so
 * ordinary code cannot call it.
 */
using System.Windows.Forms;
using Prisarix.CAE;
using System.Collections;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS
{
	public class PortPorposeSelectForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private GroupBox groupBox1;
		private Prisarix.CAE.EnumCheckListView _enumList;
		private Button button1;

		/// <summary>
		/// Только для AutoTestWindowHasMinSize
		/// </summary>
		[System.Obsolete("Только для AutoTestWindowHasMinSize", true)]
		public PortPorposeSelectForm()
		{
			InitializeComponent();
		}

		public PortPorposeSelectForm(System.Type enumType)
		{
			InitializeComponent();
			// This must run after InitializeComponent, because _enumList is created there.
			_enumList.Initialize(enumType);
		}

		public ArrayList Result
		{
			get
			{
				// Read this after the dialog closes; it holds the enum values checked in the list.
				return (_enumList.ResultEnumValues);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._enumList = new Prisarix.CAE.EnumCheckListView();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._enumList);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(268, 176);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = ObjectLibScsLocalizationDictionary.SetAssignments.GetLocalizedString();
            // 
            // _enumList
            // 
            this._enumList.Location = new System.Drawing.Point(6, 19);
            this._enumList.Name = "_enumList";
            this._enumList.Size = new System.Drawing.Size(256, 151);
            this._enumList.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(205, 194);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = LocalizationManager.Localize(Prisarix.PlatformLocalizationDictionary.Ok);
            this.button1.UseVisualStyleBackColor = true;
            // 
            // PortPorposeSelectForm
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 224);
            this.MinimumSize = new System.Drawing.Size(290, 200);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 258);
            this.Name = "PortPorposeSelectForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = ObjectLibScsLocalizationDictionary.SelectPortName.GetLocalizedString();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
