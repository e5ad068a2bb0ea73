using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Forms;
using Prisarix.Utils;

namespace Prisarix.Kit
{
	/// <summary>
	/// The windows of the document patterns and their settings: the pattern editor, the settings tree, choosing a
	/// schema table or a sub-structure among several, and renaming a value. Each is a dialog over the program's
	/// current window (the dialog stack).
	/// </summary>
	[Component]
	public sealed class DocCoreUIService : IDocCoreUIService
	{
		private readonly IDialogStack _dialogStack;

		public DocCoreUIService(IDialogStack dialogStack)
		{
			Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
			_dialogStack = dialogStack;
		}

		/// <summary>
		/// The user picks one of the tables; false (and no table) when the choice is cancelled.
		/// </summary>
		public bool SelectTables(out DocSchemaTable selectedTable, List<DocSchemaTable> tables)
		{
			Guard.ThrowIf.Argument.IsNull(tables, nameof(tables));
			selectedTable = Choose(KitLocalizationDictionary.ДобавитьТаблицу.GetLocalizedString(), tables, t => t.Text);
			return selectedTable != null;
		}

		/// <summary>
		/// Edits the pattern in place in the pattern editor of the schema; the editor saves it.
		/// </summary>
		public void ShowPatternEditorForm(DocSchema schema, IPattern pattern)
		{
			Guard.ThrowIf.Argument.IsNull(pattern, nameof(pattern));
			using var form = new PatternEditorForm { Schema = schema };
			form.SetPattern(pattern);
			form.ShowDialogOnOwner(_dialogStack);
		}

		/// <summary>
		/// Shows the given settings in the settings tree; they are edited in place (the caller saves them).
		/// </summary>
		public void ShowDocSettingsForm(SettingsItem settingsItem)
		{
			Guard.ThrowIf.Argument.IsNull(settingsItem, nameof(settingsItem));
			using var form = new DocSettingsForm(KitLocalizationDictionary.ШаблонДокумента.GetLocalizedString(),
				KitLocalizationDictionary.Шаблоны.GetLocalizedString());
			form.SetSettings(settingsItem);
			form.ShowDialogOnOwner(_dialogStack);
		}

		/// <summary>
		/// Asks for a new name in place of the old one. False when cancelled; an empty name is not accepted.
		/// </summary>
		public bool ShowRenameForm(string oldName, string description, out string newName)
		{
			newName = null;
			using var form = new Form
			{
				Text = PlatformLocalizationDictionary.Rename.GetLocalizedString(),
				FormBorderStyle = FormBorderStyle.FixedDialog,
				StartPosition = FormStartPosition.CenterParent,
				MinimizeBox = false,
				MaximizeBox = false,
				ShowInTaskbar = false,
				ClientSize = new Size(360, 110)
			};
			var label = new Label { Text = description ?? string.Empty, Location = new Point(10, 10), Size = new Size(340, 20) };
			var input = new TextBox { Text = oldName ?? string.Empty, Location = new Point(10, 35), Size = new Size(340, 20) };
			var ok = new Button { Text = "OK", Location = new Point(190, 72), Size = new Size(75, 25) };
			var cancel = new Button { Text = KitLocalizationDictionary.Отменить.GetLocalizedString(), DialogResult = DialogResult.Cancel, Location = new Point(275, 72), Size = new Size(75, 25) };
			ok.Click += (_, _) =>
			{
				if (string.IsNullOrWhiteSpace(input.Text))
				{
					WinMessageBox.Show(PlatformLocalizationDictionary.NewNameCantBeEmpty.GetLocalizedString(), form.Text);
					return;
				}

				form.DialogResult = DialogResult.OK;
			};
			form.Controls.AddRange(new Control[] { label, input, ok, cancel });
			form.AcceptButton = ok;
			form.CancelButton = cancel;

			if (form.ShowDialogOnOwner(_dialogStack) != DialogResult.OK)
			{
				return false;
			}

			newName = input.Text.Trim();
			return true;
		}

		/// <summary>
		/// The user picks one of the sub-structures; null when cancelled.
		/// </summary>
		public DocSubPatternAttribute SelectSubStructure(List<DocSubPatternAttribute> subPatternAttributes)
		{
			Guard.ThrowIf.Argument.IsNull(subPatternAttributes, nameof(subPatternAttributes));
			return Choose(KitLocalizationDictionary.ШаблонДокумента.GetLocalizedString(), subPatternAttributes, a => a.Text.Localize());
		}

		/// <summary>
		/// A list to pick one item from (OK or a double click); null when cancelled or nothing is picked.
		/// </summary>
		private T Choose<T>(string title, IReadOnlyList<T> items, Func<T, string> text) where T : class
		{
			using var form = new Form
			{
				Text = title,
				StartPosition = FormStartPosition.CenterParent,
				MinimizeBox = false,
				MaximizeBox = false,
				ShowInTaskbar = false,
				Size = new Size(360, 320)
			};
			var list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
			list.Items.AddRange(items.Select(text).Cast<object>().ToArray());
			if (items.Count > 0)
			{
				list.SelectedIndex = 0;
			}

			list.DoubleClick += (_, _) =>
			{
				if (list.SelectedIndex >= 0)
				{
					form.DialogResult = DialogResult.OK;
				}
			};
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 80 };
			var cancel = new Button { Text = KitLocalizationDictionary.Отменить.GetLocalizedString(), DialogResult = DialogResult.Cancel, Width = 80 };
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 38, Padding = new Padding(4) };
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			form.Controls.Add(list);
			form.Controls.Add(buttons);
			form.AcceptButton = ok;
			form.CancelButton = cancel;

			return form.ShowDialogOnOwner(_dialogStack) == DialogResult.OK && list.SelectedIndex >= 0 ? items[list.SelectedIndex] : null;
		}
	}
}
