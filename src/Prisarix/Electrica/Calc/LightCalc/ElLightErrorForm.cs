/*
 * Shows a list of error messages in a read-only grid with a Close button that shuts the form.
 * SetData wraps each string in the private ErrorWrp type and passes that type, together with the
 * wrapped list, to the grid.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using Prisarix.Reflection;

using Prisarix.Electrica.Calc.Localization;

namespace Prisarix.Electrica.Calc.LightCalc
{
    /// <summary>
    /// Вывод ошибок
    /// </summary>
    internal partial class ElLightErrorForm : Form
    {
        private class ErrorWrp
        {
            public ErrorWrp(string str)
            {
                Error = str;
            }

            /// <summary>
            /// The attribute puts the message in column 0, read-only and word-wrapped, so long
            /// messages wrap instead of being cut off.
            /// </summary>
            [ColumnInfo(Name = "Error", ColumnNumber = 0, ReadOnly = true, WordWrap = true)]
            public string Error { get; }
        }

        /// <summary>Конструктор</summary>
        public ElLightErrorForm()
        {
            InitializeComponent();
        }

        /// <summary>Задать данные</summary>
        public void SetData(List<string> errorList)
        {
            var itemList = new List<ErrorWrp>();
            // A null errorList throws here, and an empty one leaves the grid with no rows.
            foreach (var str in errorList)
            {
                itemList.Add(new ErrorWrp(str));
            }

            // Both the wrapper type and the list are passed, so the grid gets the attributed
            // column along with the data.
            _dataGridObjects.SetData(typeof(ErrorWrp),itemList);
        }

        private void _closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
