namespace Prisarix.Et {
    using System.Drawing;
    using System.Windows.Forms;

    public partial class EtModelTabControl {
        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this._tabControlImageList = new System.Windows.Forms.ImageList(this.components);
            this._tabControl = new System.Windows.Forms.TabControl();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Size = new System.Drawing.Size(444, 443);
            this.splitContainer2.SplitterDistance = 216;
            this.splitContainer2.TabIndex = 0;
            // 
            // _tabControlImageList
            // 
            this._tabControlImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this._tabControlImageList.ImageSize = new System.Drawing.Size(16, 16);
            this._tabControlImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _tabControl
            // 
            this._tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabControl.Location = new System.Drawing.Point(0, 0);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            this._tabControl.Size = new System.Drawing.Size(629, 476);
            this._tabControl.TabIndex = 0;
            // 
            // ConnObjTreeWithPropControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tabControl);
            this.Name = "ConnObjTreeWithPropControl";
            this.Size = new System.Drawing.Size(629, 476);
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private ImageList _tabControlImageList;
        private SplitContainer splitContainer2;
        private TabControl _tabControl;
    }
}
