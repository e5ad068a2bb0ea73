/*
 * Shows a modal list of note patterns that fit an object and reports whether the user confirmed a
 * choice. The factory gives each new form the shared dialog stack. The caller fills the list with
 * AddNotes, may preset SelectedPatternItem, and calls ShowForm. It then reads SelectedPatternItem,
 * which is null when nothing is selected.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Localization;
using Prisarix.Utils;

namespace Prisarix.Studio.NoteCore
{
    /// <summary>
    /// Окно выбора одного из образцов выносок, подходящих объекту: список образцов (двойной щелчок
    /// по образцу – то же, что ОК), ОК и Отмена.
    /// </summary>
    public sealed class NoteSelectForm : Form, INoteSelectForm
    {
        private readonly IDialogStack _dialogStack;
        private readonly ListBox _notesList;

        public NoteSelectForm(IDialogStack dialogStack)
        {
            _dialogStack = dialogStack;

            Text = StudioKitLocalizationDictionary.ВыборВыноски.GetLocalizedString();
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            Width = 360;
            Height = 300;

            _notesList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            // The list holds the pattern objects themselves, and Format only displays their Text.
            // Every item added must therefore be an INotePatternItem, or this cast throws.
            _notesList.Format += (_, e) => e.Value = ((INotePatternItem)e.ListItem).Text;
            // A double-click with no selected item does nothing. Otherwise it closes the form as
            // if OK had been pressed.
            _notesList.DoubleClick += (_, _) =>
            {
                if (_notesList.SelectedItem != null)
                {
                    DialogResult = DialogResult.OK;
                }
            };

            var okButton = new Button { Text = PlatformLocalizationDictionary.Ok.GetLocalizedString(), DialogResult = DialogResult.OK, Width = 90 };
            var cancelButton = new Button { Text = PlatformLocalizationDictionary.Cancel.GetLocalizedString(), DialogResult = DialogResult.Cancel, Width = 90 };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);

            Controls.Add(_notesList);
            Controls.Add(buttons);

            // Enter and Escape press OK and Cancel. OK closes with the OK result even when the
            // list is empty and nothing is selected.
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public void AddNotes(List<INotePatternItem> notes)
        {
            foreach (var note in notes)
            {
                _notesList.Items.Add(note);
            }

            // The first item is selected only when nothing is selected yet. Later calls add items
            // but keep the current selection.
            if (_notesList.SelectedIndex < 0 && _notesList.Items.Count > 0)
            {
                _notesList.SelectedIndex = 0;
            }
        }

        public INotePatternItem SelectedPatternItem
        {
            get => _notesList.SelectedItem as INotePatternItem;
            set => _notesList.SelectedItem = value;
        }

        public bool ShowForm()
        {
            // Shows the form modally over the owner taken from the dialog stack. Any result other
            // than OK, including closing the window, gives false.
            return this.ShowDialogOnOwner(_dialogStack) == DialogResult.OK;
        }
    }

    /// <summary>
    /// Создает окна выбора образца выноски над текущим окном стека диалогов.
    /// </summary>
    [Component]
    public sealed class NoteSelectFormFactory : INoteSelectFormFactory
    {
        private readonly IDialogStack _dialogStack;

        public NoteSelectFormFactory(IDialogStack dialogStack)
        {
            _dialogStack = dialogStack;
        }

        public INoteSelectForm CreateForm()
        {
            return new NoteSelectForm(_dialogStack);
        }
    }
}
