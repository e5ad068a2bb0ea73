using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Canals.GcCutWizard
{
    /// <summary>
    /// Trace cut wizard: lists the cut notes of the drawing (ordered by number) and lets the user
    /// pick the one to draw a cut for. Confirming closes the form with <see cref="DialogResult.Yes"/>,
    /// cancelling with <see cref="DialogResult.No"/>.
    /// </summary>
    internal sealed class ScsCutWizardForm : Form
    {
        private readonly ListBox _notesList;
        private readonly Button _okButton;

        public ScsCutWizardForm()
        {
            Text = WireCommonLocalizationDictionary.ScsTraceCutting.GetLocalizedString();
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimumSize = new Size(260, 240);
            Size = new Size(320, 360);

            _notesList = new ListBox
            {
                Dock = DockStyle.Fill,
                IntegralHeight = false,
                FormattingEnabled = true
            };
            _notesList.Format += (_, e) => e.Value = (e.ListItem as ScsTraceCutNote)?.Label ?? e.Value;
            _notesList.SelectedIndexChanged += (_, _) => _okButton!.Enabled = _notesList.SelectedItem != null;
            _notesList.DoubleClick += (_, _) => Confirm();

            _okButton = new Button
            {
                Text = PlatformLocalizationDictionary.OK.GetLocalizedString(),
                Enabled = false,
                AutoSize = true
            };
            _okButton.Click += (_, _) => Confirm();

            var cancelButton = new Button
            {
                Text = PlatformLocalizationDictionary.Cancel.GetLocalizedString(),
                DialogResult = DialogResult.No,
                AutoSize = true
            };

            var buttons = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                FlowDirection = FlowDirection.RightToLeft,
                AutoSize = true
            };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(_okButton);

            Controls.Add(_notesList);
            Controls.Add(buttons);
            AcceptButton = _okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// The note picked in the list, or null when none is selected.
        /// </summary>
        public ScsTraceCutNote? SelectedNote => _notesList.SelectedItem as ScsTraceCutNote;

        /// <summary>
        /// Fills the list from the helper's cut notes and selects the note with
        /// <paramref name="selectedNoteId"/> (the last pick) when it is still there.
        /// </summary>
        public void SetDataService(ScsTraceCutServiceHelper helper, GlobalId selectedNoteId)
        {
            if (helper == null)
                throw new ArgumentNullException(nameof(helper));

            _notesList.BeginUpdate();
            try
            {
                _notesList.Items.Clear();
                foreach (var note in helper.CutNotes)
                {
                    _notesList.Items.Add(note);
                }
            }
            finally
            {
                _notesList.EndUpdate();
            }

            var selected = _notesList.Items.OfType<ScsTraceCutNote>()
                .FirstOrDefault(note => !selectedNoteId.IsNull && note.AcId == selectedNoteId);
            if (selected != null)
            {
                _notesList.SelectedItem = selected;
            }
            else if (_notesList.Items.Count > 0)
            {
                _notesList.SelectedIndex = 0;
            }
        }

        private void Confirm()
        {
            if (SelectedNote == null)
            {
                return;
            }

            DialogResult = DialogResult.Yes;
        }
    }
}
