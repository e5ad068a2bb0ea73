/*
 * Keeps the list of custom UGO base files as a serialized item tree in UGOBASE/CustomBases.cfg
 * under the user data path. Load reads that tree into Root and registers each listed file that
 * exists on disk with the UGO base component. ShowWizard lets the user edit Root and then saves
 * it. Category order is handled separately by a lazily created UgoSorter, which is stored in
 * UgoSort.cfg in the same directory.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Prisarix.Acad.Localization;
using Prisarix.Acad.UgoBase;
using Prisarix.Acad.UgoBase.UgoFileService;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Acad
{
	[Component]
	public sealed class UgoFileService : IUgoFileService
	{
		private readonly IUgoBaseComponent _ugoBaseComponent;
		private readonly IDialogStack _dialogStack;
		private readonly IGlobVarsService _acadServicesGlobVars;
		private UgoSorter _ugoSorter;

		public UgoFileService(IUgoBaseComponent ugoBaseComponent, IDialogStack dialogStack, IGlobVarsService acadServicesGlobVars)
		{
			Guard.ThrowIf.Argument.IsNull(acadServicesGlobVars, nameof(acadServicesGlobVars));
			Guard.ThrowIf.Argument.IsNull(ugoBaseComponent, nameof(ugoBaseComponent));
			Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
			_ugoBaseComponent = ugoBaseComponent;
			_dialogStack = dialogStack;
			_acadServicesGlobVars = acadServicesGlobVars;
		}

		#region IUgoFileService Members

		public void Load()
		{
			string filePath = FilePath;
			if (!File.Exists(filePath))
			{
				// With no config file the service still gets an empty root, so Save and ShowWizard
				// have a tree to work on.
				Root = new UgoRootFileItem();
				return;
			}
			// A file that does not load as a UgoRootFileItem also yields an empty root.
			Root = (ItemSerializer.Serializer.Load(filePath) as UgoRootFileItem) ?? new UgoRootFileItem();

			foreach (IItem ugoFile in Root.Children)
			{
				// Files missing on disk are skipped for registration but stay in Root, so they are
				// kept on the next Save.
				if (File.Exists(ugoFile.Text))
				{
					_ugoBaseComponent.AddUgoFile(ugoFile.Text);
				}
			}
		}

		public void Save()
		{
			string path = FilePath;
			// Nothing is written while Root is null, which is the case before Load has run.
			if ((Root != null) && !String.IsNullOrEmpty(path))
			{
				ItemSerializer.Serializer.Save(path, Root);
			}
		}

		public void ShowWizard()
		{
			using (UgoFileWizardForm wizard = new UgoFileWizardForm())
			{
				wizard.SetData(Root);
				wizard.ShowDialogOnOwner(_dialogStack);
			}
			// Saves whatever dialog result the wizard returned, because the wizard edits Root in
			// place.
			Save();
		}
		#endregion

		#region Properties
		public string FilePath
		{
			get { return PathCombiner.Combine(FileDirectory, FileName); }
		}

		public string FileDirectory
		{
			get
			{
				return PathCombiner.Combine(_acadServicesGlobVars.UserDataPath, "UGOBASE");
			}
		}

		private string FileName
		{
			get { return "CustomBases.cfg"; }
		}

		public UgoRootFileItem Root { get; set; }
		#endregion

		public void EditUgoCategoriesOrder()
		{
			// The table is refreshed from the current base first, and any resulting changes are
			// saved before the user sees it.
			UgoSorter.UpdateSortTable();
			if (UgoSorter.SortTable.HasChanges)
			{
				UgoSorter.Save(DbOrderPath);
			}
			UgoSorter.SortTable.Text = LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.БазаУГО);
			using (TreeControlOrderEditorForm orderEditorForm = new TreeControlOrderEditorForm())
			{
				orderEditorForm.SetOrderTable(UgoSorter.SortTable);
				DialogResult dialogResult = orderEditorForm.ShowDialogOnOwner(_dialogStack);
				// OK with changes persists the order and notifies listeners. Cancel reloads from
				// file to discard in-memory edits. Any other result leaves the table as it is.
				if ((dialogResult == DialogResult.OK) && UgoSorter.SortTable.HasChanges)
				{
					UgoSorter.Save(DbOrderPath);
					UgoSorter.RiseSortTableChanged();
				}
				else if (dialogResult == DialogResult.Cancel)
				{
					UgoSorter.Load(DbOrderPath);
				}
			}
		}

		private string DbOrderPath => PathCombiner.Combine(FileDirectory, "UgoSort.cfg");

		public UgoSorter UgoSorter
		{
			get
			{
				// On first access the sorter is created and loaded from UgoSort.cfg; later reads
				// return the same instance.
				if (_ugoSorter == null)
				{
					_ugoSorter = new UgoSorter();
					_ugoSorter.Load(DbOrderPath);
				}
				return _ugoSorter;
			}

			set
			{
				// An assigned sorter is returned as is and is not loaded from the file.
				_ugoSorter = value;
			}
		}
	}
}
