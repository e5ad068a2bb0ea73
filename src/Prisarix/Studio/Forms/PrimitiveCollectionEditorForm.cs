/*
 * Edits a list of simple values in a one-column grid, with one row per value. Setting Values fills
 * the grid, turning each value into text with the type converter of ItemType, or of the value's
 * own type when ItemType is null. Pressing OK runs Accept, which converts every row back with
 * FromText. Only if all rows convert does it replace the stored values and close the dialog with
 * OK. Cancel leaves Values as they were.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// Правка списка простых значений (чисел, строк, перечислений): по строке таблицы на значение,
    /// строки можно добавлять и удалять. Текст строки переводится в <see cref="ItemType"/>
    /// преобразователем типа. <see cref="Values"/> меняется только по кнопке «OK».
    /// </summary>
    public class PrimitiveCollectionEditorForm : Form
    {
        private readonly DataGridView _grid;
        /// <summary>
        /// Starts as an empty array, so Values never returns null, even before it is set.
        /// </summary>
        private object[] _values = Array.Empty<object>();

        public PrimitiveCollectionEditorForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            Size = new Size(360, 420);

            // AllowUserToAddRows keeps a trailing blank new-row in the grid, and Accept skips that
            // row.
            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = true,
                AllowUserToDeleteRows = true,
                RowHeadersVisible = true,
                ColumnHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Value" });

            var ok = new Button { Text = "OK", Width = 90 };
            // OK has no DialogResult of its own, so the form closes only when Accept sets one
            // after every row has converted.
            ok.Click += (_, _) => Accept();
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Width = 90 };
            var buttons = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                FlowDirection = FlowDirection.RightToLeft,
                Height = 40,
                Padding = new Padding(6)
            };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            Controls.Add(_grid);
            Controls.Add(buttons);
            CancelButton = cancel;
        }

        /// <summary>
        /// Тип значений списка; значение пустой строки - значение этого типа по умолчанию.
        /// </summary>
        public Type ItemType { get; set; }

        /// <summary>
        /// Значения списка: перед показом - исходные, после «OK» - исправленные.
        /// </summary>
        public object[] Values
        {
            get => _values;
            set
            {
                // Null becomes an empty array. The grid is cleared before filling, so setting
                // Values twice replaces the rows instead of appending to them.
                _values = value ?? Array.Empty<object>();
                _grid.Rows.Clear();
                foreach (var item in _values)
                {
                    _grid.Rows.Add(ToText(item));
                }
            }
        }

        private void Accept()
        {
            var values = new List<object>();
            foreach (DataGridViewRow row in _grid.Rows)
            {
                if (row.IsNewRow)
                {
                    continue;
                }

                // A cell that was never edited, or that holds a non-string value, is read as empty
                // text.
                var text = row.Cells[0].Value as string ?? string.Empty;
                try
                {
                    values.Add(FromText(text));
                }
                catch (Exception exception) when (exception is FormatException || exception is NotSupportedException || exception is ArgumentException)
                {
                    // The wrong row is shown and the form stays open.
                    _grid.CurrentCell = row.Cells[0];
                    MessageBox.Show(this, exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // The stored values change only after the whole grid has converted, so a failing row
            // leaves the old values in place.
            _values = values.ToArray();
            DialogResult = DialogResult.OK;
        }

        private string ToText(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // With ItemType null, the value's runtime type picks the converter. For example, an
            // int 5 is shown as the text 5 in the current culture.
            var converter = TypeDescriptor.GetConverter(ItemType ?? value.GetType());
            return converter.ConvertToString(null, CultureInfo.CurrentCulture, value);
        }

        private object FromText(string text)
        {
            // With ItemType null, every row is treated as a string and returned exactly as typed,
            // blank text included.
            var type = ItemType ?? typeof(string);
            if (type == typeof(string))
            {
                return text;
            }

            if (string.IsNullOrWhiteSpace(text))
            {
                // Blank or whitespace text gives the type's default. That is 0 for int, false for
                // bool, and null for reference types other than string.
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }

            return TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.CurrentCulture, text);
        }
    }
}
