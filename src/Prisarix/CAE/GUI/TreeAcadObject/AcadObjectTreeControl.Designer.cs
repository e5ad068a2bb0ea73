using System.ComponentModel;

namespace Prisarix.CAE.GUI.TreeAcadObject
{
    partial class AcadObjectTreeControl
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            _tree = new Prisarix.Studio.Forms.TreeControl();
            SuspendLayout();
            // 
            // _tree
            // 
            _tree.AllowDragAndDrop = false;
            _tree.Dock = System.Windows.Forms.DockStyle.Fill;
            _tree.EditTextOnF2 = false;
            _tree.ExpandFilter = null;
            _tree.VisibilityFilter = null;
            _tree.IsReadOnly = false;
            _tree.ItemSorter = null;
            _tree.Location = new System.Drawing.Point(0, 0);
            _tree.Name = "_tree";
            _tree.PropertyGrid = null;
            _tree.SelectedItem = null;
            _tree.SelectionMode = Prisarix.Studio.Forms.SelectionModeEnum.Multiple;
            _tree.ShowColapseChildrenButton = false;
            _tree.ShowImages = false;
            _tree.ShowItemImage = false;
            _tree.Size = new System.Drawing.Size(483, 523);
            _tree.SortTable = null;
            _tree.TabIndex = 0;
            // 
            // AcadObjectTreeControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_tree);
            Name = "AcadObjectTreeControl";
            Size = new System.Drawing.Size(483, 523);
            ResumeLayout(false);
        }

        #endregion

        private Prisarix.Studio.Forms.TreeControl _tree;
    }
}
