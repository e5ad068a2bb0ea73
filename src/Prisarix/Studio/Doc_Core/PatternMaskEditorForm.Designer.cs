using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Prisarix.Kit.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Localization;

namespace Prisarix.Studio.Doc_Core
{
    partial class PatternMaskEditorForm 
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            groupBox1 = new System.Windows.Forms.GroupBox();
            _maskTextBox = new System.Windows.Forms.TextBox();
            _closeButton = new System.Windows.Forms.Button();
            groupBox2 = new System.Windows.Forms.GroupBox();
            _treeControl = new Prisarix.Studio.Forms.TreeControl();
            tableLayoutPanel1.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(groupBox1, 0, 1);
            tableLayoutPanel1.Controls.Add(_closeButton, 0, 2);
            tableLayoutPanel1.Controls.Add(groupBox2, 0, 0);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanel1.Size = new System.Drawing.Size(525, 350);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(_maskTextBox);
            groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox1.Location = new System.Drawing.Point(3, 273);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(519, 44);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = KitLocalizationDictionary.Маска.GetLocalizedString();
            // 
            // _maskTextBox
            // 
            _maskTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            _maskTextBox.Location = new System.Drawing.Point(3, 16);
            _maskTextBox.Name = "_maskTextBox";
            _maskTextBox.Size = new System.Drawing.Size(513, 20);
            _maskTextBox.TabIndex = 0;
            // 
            // _closeButton
            // 
            _closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            _closeButton.Location = new System.Drawing.Point(447, 324);
            _closeButton.Name = "_closeButton";
            _closeButton.Size = new System.Drawing.Size(75, 23);
            _closeButton.TabIndex = 1;
            _closeButton.Text = PlatformLocalizationDictionary.Закрыть.Localize();
            _closeButton.UseVisualStyleBackColor = true;
            _closeButton.Click+=new EventHandler(CloseButton_Click);
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(_treeControl);
            groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox2.Location = new System.Drawing.Point(3, 3);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(519, 264);
            groupBox2.TabIndex = 2;
            groupBox2.TabStop = false;
            groupBox2.Text = KitLocalizationDictionary.ДоступныеЯчейки.GetLocalizedString();
            // 
            // _treeControl
            // 
            _treeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            _treeControl.EditTextOnF2 = false;
            _treeControl.ExpandFilter = null;
            _treeControl.VisibilityFilter = null;
            _treeControl.ItemSorter = null;
            _treeControl.Location = new System.Drawing.Point(3, 16);
            _treeControl.Name = "_treeControl";
            _treeControl.PropertyGrid = null;
            _treeControl.SelectedItem = null;
            _treeControl.SelectionMode = Prisarix.Studio.Forms.SelectionModeEnum.OnlyOneElement;
            _treeControl.ShowImages = true;
            _treeControl.ShowNodeToolTips = true;
            _treeControl.Size = new System.Drawing.Size(513, 245);
            _treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            _treeControl.TabIndex = 0;
            _treeControl.DblClick += new System.EventHandler(TreeControl_DblClick);
            // 
            // PatternMaskEditorForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(525, 350);
            Controls.Add(tableLayoutPanel1);
            Name = "PatternMaskEditorForm";
            Text = StudioKitLocalizationDictionary.РедакторМаски.GetLocalizedString();
            tableLayoutPanel1.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            ResumeLayout(false);
            StartPosition=FormStartPosition.CenterParent;
        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox _maskTextBox;
        private System.Windows.Forms.Button _closeButton;
        private System.Windows.Forms.GroupBox groupBox2;
        private Prisarix.Studio.Forms.TreeControl _treeControl;
    }
}
