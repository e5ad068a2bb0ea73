using System;
using System.Drawing;
using System.Windows.Forms;
using Prisarix.Platform.Localization;

namespace Prisarix.Controls.UI.NotActivatedWindow
{
    /// <summary>
    /// The window shown when no active licence was found: it says so for the product and offers to activate the
    /// licence or to go on with limited functions. It shows only what it is given; the licence check is the
    /// licence service's.
    /// </summary>
    public sealed class NotActivatedForm : Form
    {
        /// <param name="productName">The product named in the message.</param>
        public NotActivatedForm(string productName)
        {
            Text = PlatformLocalizationDictionary.ЛицензияНеАктивирована.GetLocalizedString();
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            Size = new Size(480, 220);

            var message = new Label
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(12),
                Text = string.Format(PlatformLocalizationDictionary.Для_0_НеНайденаАктивнаяЛицензия_.GetLocalizedString(), productName ?? string.Empty)
            };

            var activate = new Button { Text = PlatformLocalizationDictionary.АктивироватьЛицензию.GetLocalizedString(), AutoSize = true };
            activate.Click += (_, _) =>
            {
                ActivateChosen = true;
                Close();
            };
            var proceed = new Button { Text = PlatformLocalizationDictionary.ПродолжитьСОграничениями.GetLocalizedString(), AutoSize = true, DialogResult = DialogResult.Cancel };
            proceed.Click += (_, _) => Close();

            var buttons = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                FlowDirection = FlowDirection.RightToLeft,
                Height = 44,
                Padding = new Padding(6)
            };
            buttons.Controls.Add(proceed);
            buttons.Controls.Add(activate);

            Controls.Add(message);
            Controls.Add(buttons);
            AcceptButton = activate;
            CancelButton = proceed;
        }

        /// <summary>
        /// Whether the user chose to activate the licence before the window closed.
        /// </summary>
        public bool ActivateChosen { get; private set; }
    }
}
