using System;
using System.Windows.Forms;
using Prisarix.CAE.Model.Markable;
using Prisarix.Kit.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.UI.Markable
{
	/// <summary>
	/// Edits the marking mask of one object type: the mask's text, and the list of the type's
	/// markable fields, each of which a double click (or Enter) puts into the mask as
	/// "&lt;field text&gt;" at the caret.
	/// </summary>
	public class MarkableMaskEditorForm : Form
	{
		private readonly TextBox _maskBox;
		private readonly ListBox _fieldsList;

		public MarkableMaskEditorForm()
		{
			Text = KitLocalizationDictionary.Маска.GetLocalizedString();
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			MinimizeBox = false;
			MaximizeBox = false;
			Width = 420;
			Height = 360;

			_maskBox = new TextBox { Dock = DockStyle.Top };
			_fieldsList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
			_fieldsList.DoubleClick += (_, _) => InsertSelectedField();
			_fieldsList.KeyDown += (_, e) =>
			{
				if (e.KeyCode == Keys.Enter)
				{
					InsertSelectedField();
					e.Handled = true;
				}
			};

			var okButton = new Button { Text = PlatformLocalizationDictionary.Ok.GetLocalizedString(), DialogResult = DialogResult.OK, Width = 90 };
			var cancelButton = new Button { Text = PlatformLocalizationDictionary.Cancel.GetLocalizedString(), DialogResult = DialogResult.Cancel, Width = 90 };
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			buttons.Controls.Add(cancelButton);
			buttons.Controls.Add(okButton);

			Controls.Add(_fieldsList);
			Controls.Add(_maskBox);
			Controls.Add(buttons);

			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		/// <summary>
		/// The mask as the user left it.
		/// </summary>
		public string? Mask => _maskBox.Text;

		/// <summary>
		/// Shows <paramref name="mask"/> and lists the markable fields of <paramref name="type"/>.
		/// </summary>
		public void SetData(Type type, string? mask)
		{
			Guard.ThrowIf.Argument.IsNull(type, nameof(type));

			var info = new MarkableInfo { MarkType = type };
			info.LoadFields();

			_fieldsList.Items.Clear();
			foreach (var field in info.Fields)
			{
				_fieldsList.Items.Add(field.Text);
			}

			_maskBox.Text = mask ?? string.Empty;
			_maskBox.SelectionStart = _maskBox.TextLength;
		}

		/// <summary>
		/// Puts the selected field into the mask at the caret, in angle brackets as the mask parser
		/// reads a value part.
		/// </summary>
		private void InsertSelectedField()
		{
			if (_fieldsList.SelectedItem is not string field)
			{
				return;
			}

			var part = "<" + field + ">";
			var start = _maskBox.SelectionStart;
			_maskBox.Text = _maskBox.Text.Remove(start, _maskBox.SelectionLength).Insert(start, part);
			_maskBox.SelectionStart = start + part.Length;
			_maskBox.Focus();
		}
	}
}
