/*
 * Picks the IO table file for a reconciliation, building on EditorDialogs for the owner window and
 * data source, with localized title and filter.
 */
using System;
using Microsoft.Win32;
using System.Windows;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Data;
using Prisarix.Platform.Localization;
using AsuProjectEditorLocalizationDictionary = Prisarix.ASU.ProjectEditor.Localization.AsuProjectEditorLocalizationDictionary;

namespace Prisarix.ASU.ProjectEditor.Checks
{
	internal sealed class ReconciliationDialogs :
		EditorDialogs,
		IReconciliationDialogs
	{
		public ReconciliationDialogs(Func<Window> owner, IDataSource dataSource)
			: base (owner, dataSource)
		{
		}

		public string? PickIoTable()
		{
			// CheckFileExists makes the dialog accept only a file that exists.
			var dialog = new OpenFileDialog
			{
				Title = AsuProjectEditorLocalizationDictionary.ТаблицаIOДляСверки.GetLocalizedString (),
				Filter = AsuProjectEditorLocalizationDictionary.ФайлыExcel.GetLocalizedString (),
				CheckFileExists = true
			};
			// ShowDialog returns a nullable bool, so null is returned both on cancel and when no
			// result comes back.
			return dialog.ShowDialog (Owner) == true ? dialog.FileName : null;
		}
	}
}
