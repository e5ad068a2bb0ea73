/*
 * A small dialog that asks for one name through a text box and an apply button inside a group box.
 * The caller may retitle the window and the group box, then shows the form and, on
 * DialogResult.OK, reads the entered text from NameOfWP.
 */
using System;
using System.Windows.Forms;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS
{
    public class NameQueryForm : Form
    {
        private System.ComponentModel.IContainer components;
        private TextBox _textBox;
        private Button _applyBtn;
        private GroupBox groupBox1;
        /// <summary>
        /// Stays empty unless apply is pressed with non-empty text.
        /// </summary>
        public string NameOfWP = String.Empty;
        public NameQueryForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Задаёт заголовок окна
        /// </summary>
        /// <param name="title">Строка</param>
        public void SetTitle(string title)
        {
            Text = title;
        }

        /// <summary>
        /// Задаёт заголовок для GroupBox
        /// </summary>
        /// <param name="title">Строка заголовка</param>
        public void SetTitleOfGroupBox(string title)
        {
            groupBox1.Text = title;
        }
        private void _applyBtn_Click(object sender, EventArgs e)
        {
            // An empty entry leaves the dialog open without a result. Because the button is the
            // AcceptButton, pressing Enter follows the same rule.
            if(string.IsNullOrEmpty(_textBox.Text)) return;
            DialogResult = DialogResult.OK;
            NameOfWP = _textBox.Text;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The button text and the default titles come from the localization dictionary. SetTitle
        /// and SetTitleOfGroupBox override them only when called after construction.
        /// </summary>
        private void InitializeComponent()
        {
            _textBox = new System.Windows.Forms.TextBox();
            _applyBtn = new System.Windows.Forms.Button();
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // _textBox
            // 
            _textBox.Location = new System.Drawing.Point(6, 19);
            _textBox.Name = "_textBox";
            _textBox.Size = new System.Drawing.Size(206, 20);
            _textBox.TabIndex = 0;
            // 
            // _applyBtn
            // 
            _applyBtn.Location = new System.Drawing.Point(230, 19);
            _applyBtn.Name = "_applyBtn";
            _applyBtn.Size = new System.Drawing.Size(75, 23);
            _applyBtn.TabIndex = 1;
            _applyBtn.Text = CaeProjectLocalizationDictionary.Применить.GetLocalizedString();
            _applyBtn.UseVisualStyleBackColor = true;
            _applyBtn.Click += new System.EventHandler(_applyBtn_Click);
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(_applyBtn);
            groupBox1.Controls.Add(_textBox);
            groupBox1.Location = new System.Drawing.Point(12, 6);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(311, 59);
            groupBox1.TabIndex = 2;
            groupBox1.TabStop = false;
            groupBox1.Text = CaeProjectLocalizationDictionary.ВведитеИмяНовойКонфигурации.GetLocalizedString();
            // 
            // WorkPlaceNameQueryForm
            // 
            AcceptButton = _applyBtn;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(335, 74);
            Controls.Add(groupBox1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "WorkPlaceNameQueryForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = CaeProjectLocalizationDictionary.ИмяКонфигурацииРабочегоМеста.GetLocalizedString();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
