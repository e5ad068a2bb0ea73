/*
 * A dialog for editing a column format string. The caller sets Format, which fills the text box,
 * and Type, whose children fill the field list. Double-clicking a field splices its placeholder
 * into the text. Pressing OK copies the text box into Format; otherwise Format keeps what the
 * caller set.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using ListControl = Prisarix.Studio.Forms.ListControl;

namespace Prisarix.Studio
{
    /// <summary>
    /// Lets the user write a format string. Double-clicking a field inserts its "{Order}"
    /// placeholder at the caret.
    /// </summary>
    public class ColumnFormatForm : Form
    {
        /// <summary>
        /// Holds the last value set or confirmed by OK, while the text box may differ during
        /// editing.
        /// </summary>
        private string format;
        private ReportDataType type;

        private IContainer components;
        private RichTextBox richTextBox;
        private ListControl listControl;
        private Buttons buttons;
        private Splitter splitter;

        public ColumnFormatForm() => InitializeComponent();

        public string Format
        {
            get => format;
            // Keeps the text box in step with the value set by the caller.
            set
            {
                format = value;
                richTextBox.Text = format;
            }
        }

        public ReportDataType Type
        {
            get => type;
            set
            {
                // Must be non-null. Its children become the fields offered for insertion.
                type = value;
                listControl.Items = type.Children;
            }
        }

        /// <summary>
        /// Only OK copies the text back, so Cancel leaves Format as it was set.
        /// </summary>
        private void buttons_OK(object sender, CancelEventArgs e) => format = richTextBox.Text;

        private void listControl_ListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var item = listControl.HitTest(e.X, e.Y);
            // A double-click that HitTest maps to no item inserts nothing.
            if (item is null)
                return;
            // Order is the index the field's value gets in Report.GetObjectData. For example,
            // Order 2 inserts "{2}", which string.Format fills from values[2].
            var letter = "{" + ((ReportDataField) item).Order + "}";
            // The text is split at the caret, so any selected text is kept, not replaced. For
            // example, "Sum: " with the caret at 5 and Order 0 becomes "Sum: {0}".
            var sa = richTextBox.Text.Substring(0, richTextBox.SelectionStart);
            var value = richTextBox.Text.Substring(richTextBox.SelectionStart);
            // Rebuilding through Clear and AppendText leaves the caret at the end of the text.
            richTextBox.Clear();
            richTextBox.AppendText(sa);
            richTextBox.AppendText(letter);
            richTextBox.AppendText(value);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            richTextBox = new RichTextBox();
            splitter = new Splitter();
            listControl = new ListControl();
            buttons = new Buttons();
            SuspendLayout();
            // 
            // richTextBox
            // 
            richTextBox.BorderStyle = BorderStyle.None;
            richTextBox.Dock = DockStyle.Fill;
            richTextBox.Location = new System.Drawing.Point(0, 0);
            richTextBox.Name = "richTextBox";
            richTextBox.Size = new System.Drawing.Size(640, 219);
            richTextBox.TabIndex = 0;
            richTextBox.Text = string.Empty;
            // 
            // splitter
            // 
            splitter.Dock = DockStyle.Bottom;
            splitter.Location = new System.Drawing.Point(0, 219);
            splitter.Name = "splitter";
            splitter.Size = new System.Drawing.Size(640, 3);
            splitter.TabIndex = 3;
            splitter.TabStop = false;
            // 
            // listControl
            // 
            listControl.Dock = DockStyle.Bottom;
            listControl.Filter = null;
            listControl.ListView.Dock = DockStyle.Fill;
            listControl.ListView.HideSelection = false;
            listControl.ListView.Location = new System.Drawing.Point(0, 0);
            listControl.ListView.MultiSelect = false;
            listControl.ListView.Name = "_listView";
            listControl.ListView.ShowGroups = false;
            listControl.ListView.ShowItemToolTips = true;
            listControl.ListView.Size = new System.Drawing.Size(640, 170);
            listControl.ListView.TabIndex = 1;
            listControl.ListView.UseCompatibleStateImageBehavior = false;
            listControl.ListView.View = View.List;
            listControl.ListView.MouseDoubleClick += listControl_ListView_MouseDoubleClick;
            listControl.Location = new System.Drawing.Point(0, 222);
            listControl.Name = "listControl";
            listControl.ShowGroups = false;
            listControl.ShowImages = false;
            listControl.Size = new System.Drawing.Size(640, 170);
            listControl.Sorting = SortOrder.None;
            listControl.TabIndex = 1;
            // 
            // buttons
            // 
            buttons.AskSaveOnFormClose = false;
            buttons.ButtonsFlags = ButtonsFlags.OK | ButtonsFlags.Cancel;
            buttons.Dock = DockStyle.Bottom;
            buttons.Location = new System.Drawing.Point(0, 392);
            buttons.Name = "buttons";
            buttons.Size = new System.Drawing.Size(640, 30);
            buttons.TabIndex = 2;
            buttons.OK += buttons_OK;
            // 
            // ColumnFormatForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(640, 422);
            Controls.Add(richTextBox);
            Controls.Add(splitter);
            Controls.Add(listControl);
            Controls.Add(buttons);
            Name = "ColumnFormatForm";
            Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Формат);
            ResumeLayout(false);
        }
    }
}
