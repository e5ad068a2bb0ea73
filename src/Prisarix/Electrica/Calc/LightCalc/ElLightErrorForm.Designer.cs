using Prisarix.Studio.Forms;
using Prisarix.Platform.Localization;
using Prisarix.Electrica.Calc.Localization;
namespace Prisarix.Electrica.Calc.LightCalc
{
    partial class ElLightErrorForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Prisarix.Studio.Forms.DataGridObjects _dataGridObjects;
        private System.Windows.Forms.Button _closeBtn;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора - не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            var dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            _dataGridObjects = new DataGridObjects();
            _closeBtn = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // _dataGridObjects
            // 
            _dataGridObjects.AllowUserToAddRows = false;
            _dataGridObjects.AllowUserToResizeColumns = false;
            _dataGridObjects.AllowUserToResizeRows = false;
            _dataGridObjects.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            _dataGridObjects.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            _dataGridObjects.ColumnHeadersVisible = false;
            _dataGridObjects.ColumnSizeType = DataGridObjects.ColumnSizeTypeEnum.Filling;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            _dataGridObjects.DefaultCellStyle = dataGridViewCellStyle1;
            _dataGridObjects.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystrokeOrF2;
            _dataGridObjects.HasPropertiesBtn = false;
            _dataGridObjects.Location = new System.Drawing.Point(0, -1);
            _dataGridObjects.MultiSelect = false;
            _dataGridObjects.Name = "_dataGridObjects";
            _dataGridObjects.RowHeadersVisible = false;
            _dataGridObjects.RowHeadersWidth = 41;
            _dataGridObjects.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.RowHeaderSelect;
            _dataGridObjects.ShowPopupMenu = false;
            _dataGridObjects.ShowPropertyPage = false;
            _dataGridObjects.ShowToolStrip = false;
            _dataGridObjects.Size = new System.Drawing.Size(448, 335);
            _dataGridObjects.TabIndex = 0;
            // 
            // _closeBtn
            // 
            _closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            _closeBtn.Location = new System.Drawing.Point(373, 340);
            _closeBtn.Name = "_closeBtn";
            _closeBtn.Size = new System.Drawing.Size(75, 25);
            _closeBtn.TabIndex = 1;
            _closeBtn.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Закрыть);
            _closeBtn.UseVisualStyleBackColor = true;
            _closeBtn.Click += _closeBtn_Click;
            // 
            // ElLightErrorForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(448, 372);
            MinimumSize = new System.Drawing.Size(300, 200);
            Controls.Add(_closeBtn);
            Controls.Add(_dataGridObjects);
            Name = "ElLightErrorForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCalcLocalizationDictionary.Ошибки);
            ResumeLayout(false);
        }

        #endregion
    }
}
