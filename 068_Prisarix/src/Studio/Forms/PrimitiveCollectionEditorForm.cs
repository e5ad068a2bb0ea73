using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Localization;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// Editor of a collection of primitive values (strings, numbers): one value a line. OK replaces
    /// <see cref="Values"/> with the lines, each converted to <see cref="ItemType"/>; any other close leaves them as
    /// they were given.
    /// </summary>
    public sealed class PrimitiveCollectionEditorForm : Form
    {
        private readonly TextBox _valuesBox;
        private readonly Buttons _buttons;
        private object[] _values = new object[0];

        public PrimitiveCollectionEditorForm()
        {
            _valuesBox = new TextBox
            {
                Name = "_valuesBox",
                Multiline = true,
                AcceptsReturn = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = false,
                Dock = DockStyle.Fill
            };
            _buttons = new Buttons
            {
                Name = "_buttons",
                AskSaveOnFormClose = false,
                ButtonsFlags = ButtonsFlags.OK | ButtonsFlags.Cancel,
                Dock = DockStyle.Bottom,
                Height = 30
            };
            Controls.Add(_valuesBox);
            Controls.Add(_buttons);
            Text = StudioKitLocalizationDictionary.РедакторКоллекции.GetLocalizedString();
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            Width = 400;
            Height = 300;
            FormClosing += OnFormClosing;
        }

        /// <summary>
        /// The type of the values; a line is converted to it by the type's converter (strings stay as written).
        /// </summary>
        public Type ItemType { get; set; }

        /// <summary>
        /// The values (an object[]): given before the form is shown, read after it closes.
        /// </summary>
        public object Values
        {
            get => _values;
            set
            {
                _values = value is object[] values ? values : new object[0];
                _valuesBox.Lines = _values.Select(ToText).ToArray();
            }
        }

        private string ToText(object value)
        {
            if (value == null)
                return string.Empty;
            var converter = TypeDescriptor.GetConverter(value.GetType());
            return converter.ConvertToString(null, CultureInfo.CurrentCulture, value);
        }

        private object FromText(string text)
        {
            if (ItemType == null || ItemType == typeof(string) || ItemType == typeof(object))
                return text;
            var converter = TypeDescriptor.GetConverter(ItemType);
            return converter.ConvertFromString(null, CultureInfo.CurrentCulture, text.Trim());
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
                return;

            try
            {
                // An empty last line (the newline after the last value) is no value.
                var lines = _valuesBox.Lines.ToList();
                while (lines.Count > 0 && lines[lines.Count - 1].Length == 0)
                    lines.RemoveAt(lines.Count - 1);
                _values = lines.Select(FromText).ToArray();
            }
            catch (Exception ex) when (ex is FormatException || ex is NotSupportedException || ex.InnerException is FormatException)
            {
                // A line that is not a value of the type keeps the form open, so that it can be corrected.
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }
    }
}
