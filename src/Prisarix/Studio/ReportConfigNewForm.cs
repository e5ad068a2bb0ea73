/*
 * Asks the user for a configuration name in a small centered dialog with OK and Cancel buttons.
 * ConfigName reads and writes the text box directly, so it can preset a name before the dialog is
 * shown and read it afterwards. Pressing Enter in the text box closes the dialog with OK, as the
 * OK button does.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Localization;

namespace Prisarix.Studio
{
    public class ReportConfigNewForm : Form
    {
        private IContainer components;
        private TextBox textBoxName;
        private Buttons buttons;
        private Label label1;

        public ReportConfigNewForm()
        {
            InitializeComponent();
        }

        public string ConfigName { get => textBoxName.Text; set => textBoxName.Text = value; }

        private void buttons_OK(object sender, CancelEventArgs e)
        {
        }

        private void textBoxName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // DialogResult is set before Close so the caller of ShowDialog sees OK.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            textBoxName = new TextBox();
            label1 = new Label();
            buttons = new Buttons();
            SuspendLayout();
            textBoxName.Location = new Point(50, 12);
            textBoxName.Name = "textBoxName";
            textBoxName.Size = new Size(265, 20);
            textBoxName.TabIndex = 0;
            textBoxName.KeyDown += textBoxName_KeyDown;
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Name = "label1";
            label1.Size = new Size(32, 13);
            label1.TabIndex = 2;
            label1.Text = StudioKitLocalizationDictionary.Имя_.GetLocalizedString();
            buttons.AskSaveOnFormClose = false;
            buttons.ButtonsFlags = ButtonsFlags.OK | ButtonsFlags.Cancel;
            buttons.Dock = DockStyle.Bottom;
            buttons.Location = new Point(0, 51);
            buttons.Name = "buttons";
            buttons.Size = new Size(327, 30);
            buttons.TabIndex = 1;
            buttons.OK += buttons_OK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(327, 81);
            Controls.Add(label1);
            Controls.Add(buttons);
            Controls.Add(textBoxName);
            Name = "DataGridNewConfigForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = StudioKitLocalizationDictionary.ИмяКонфигурации.GetLocalizedString();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
