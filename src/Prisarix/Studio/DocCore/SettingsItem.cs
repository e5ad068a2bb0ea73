/*
 * Represents a tree node that groups XML template files, held as SettingFileItem children, under
 * one settings file. The node remembers which child is current and saves itself to FileName
 * whenever the current child changes. Its two context-menu commands let the user create or add a
 * template file, but only inside the settings file's directory. Each child stores its path
 * relative to that directory. Subclasses supply the child item through CreateNewSettingFileItem,
 * write a new file through CreateNewPattern, and validate a chosen file through CheckPattern.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using static Prisarix.OS;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.Studio.DocCore
{
	public class SettingsItem : ItemComposite
	{
		public SettingsItem()
		{
			Text = KitLocalizationDictionary.Шаблоны.GetLocalizedString();
		}

		public override IEnumerable<Enum> Images => new List<Enum> { Prisarix.Platform.Images.FolderPreferences };

		/// <summary>
		/// Filled on first read of Schema from SchemaName and then kept, so changing SchemaName
		/// afterwards does not reload the schema.
		/// </summary>
		private DocSchema _docSchema;
		public DocSchema Schema
		{
			get
			{
				if (_docSchema == null)
				{
					_docSchema = DocSchema.GetSchema(SchemaName);
				}
				return _docSchema;
			}
		}

		[ItemPropertySerializable]
		public string SchemaName { get; set; }

		public string FileName { get; set; }

		/// <summary>
		/// Gets the full path of the first current child, built from the directory of FileName plus
		/// the child's relative FileName, or an empty string if no child is current. Setting
		/// rebuilds each child's full path and calls SetCurrent on an exact, case-sensitive string
		/// match, and each SetCurrent call saves the file.
		/// </summary>
		public string ActivePattern
		{
			get
			{
				foreach (var item in Children.OfType<SettingFileItem>())
				{
					if (item.IsCurrent)
					{
						var path = Path.GetDirectoryName(FileName);
						return PathCombiner.Combine(path, item.FileName);
					}
				}
				return string.Empty;
			}
			set
			{
				foreach (var item in Children.OfType<SettingFileItem>())
				{
					var path = Path.GetDirectoryName(FileName);
					if (PathCombiner.Combine(path, item.FileName) == value)
					{
						SetCurrent(item);
					}
				}
			}
		}

		public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			var result = new List<ContextMenuCommandItem>();

			var createPatternItem = new ContextMenuCommandItem("_createTemplate", KitLocalizationDictionary.СоздатьШаблон.GetLocalizedString())
			{
				Image = Prisarix.Platform.Images.Doc,
				ClickDelegate = CreatePatternClick,
				DisplayStyle = ItemDisplayStyle.Image
			};
			result.Add(createPatternItem);

			var addPatternItem = new ContextMenuCommandItem("_addTemplate", KitLocalizationDictionary.ДобавитьШаблон.GetLocalizedString())
			{
				Image = Prisarix.Platform.Images.Add,
				ClickDelegate = AddPatternClick,
				DisplayStyle = ItemDisplayStyle.Image
			};
			result.Add(addPatternItem);

			return result;
		}

		protected void AddPatternClick(MenuItemClickEventArgs eventArgs)
		{
			AddPattern();
		}

		/// <summary>
		/// Opens the file dialog in the settings directory, rejects files outside it, and lets
		/// CheckPattern veto a file before a child is added.
		/// </summary>
		void AddPattern()
		{
			var initPath = Path.GetFullPath(Path.GetDirectoryName(FileName));
			string path;
			if (CwPlatform.ResolveNotNull<IFileDialog>().ShowOpenDialog(out path, "*.xml | *.xml", null, initPath))
			{
				var fullPath = Path.GetFullPath(path);
				// The prefix test ignores case, so a path that differs from initPath only in
				// letter case is still accepted as inside the directory.
				if (fullPath.ToLower().StartsWith(initPath.ToLower()))
				{
					if (!CheckPattern(fullPath))
					{
						CwPlatform.ResolveNotNull<IMessageBox>().Show(KitLocalizationDictionary.ВыбранныйФайлШаблонаНекорректен_.GetLocalizedString(), PlatformLocalizationDictionary.КомпасСтудия,
							MessageBoxButton.Ok, MessageBoxImage.Error);
						return;
					}
					var pattern = CreateNewSettingFileItem();
					// Makes the path relative: with initPath "C:\Cfg" and a chosen
					// "C:\Cfg\sub\a.xml", removing six characters leaves "\sub\a.xml", and the
					// next step strips the leading backslash to give "sub\a.xml".
					pattern.FileName = fullPath.Remove(0, initPath.Length);
					if (pattern.FileName.StartsWith("\\"))
					{
						pattern.FileName = pattern.FileName.Remove(0, 1);
					}
					Children.Add(pattern);
				}
				else
				{
					CwPlatform.ResolveNotNull<IMessageBox>().Show(string.Format(KitLocalizationDictionary.НеобходимоУказатьФайлВнутриДиректории__0_.GetLocalizedString(), initPath));
				}
			}
		}

		/// <summary>
		/// Validation hook for files picked by AddPattern; returning false shows an error and adds
		/// nothing. The base version accepts every file.
		/// </summary>
		protected virtual bool CheckPattern(string filePath)
		{
			return true;
		}

		protected void CreatePatternClick(MenuItemClickEventArgs eventArgs)
		{
			CreatePattern();
		}

		/// <summary>
		/// Works like AddPattern with a save dialog. The child is added only after CreateNewPattern
		/// reports that the file at the full path was created.
		/// </summary>
		void CreatePattern()
		{
			var initPath = Path.GetFullPath(Path.GetDirectoryName(FileName));
			string path;
			if (CwPlatform.ResolveNotNull<IFileDialog>().ShowSaveDialog(out path, "*.xml | *.xml", null, initPath))
			{
				var fullPath = Path.GetFullPath(path);
				if (fullPath.ToLower().StartsWith(initPath.ToLower()))
				{
					var pattern = CreateNewSettingFileItem();
					pattern.FileName = fullPath.Remove(0, initPath.Length);
					if (pattern.FileName.StartsWith("\\"))
					{
						pattern.FileName = pattern.FileName.Remove(0, 1);
					}
					// The base CreateNewPattern returns false, so the child is added only when a
					// subclass overrides it.
					if (CreateNewPattern(fullPath))
					{
						Children.Add(pattern);
					}
				}
				else
				{
					CwPlatform.ResolveNotNull<IMessageBox>().Show(string.Format(KitLocalizationDictionary.НеобходимоУказатьФайлВнутриДиректории__0_.GetLocalizedString(), initPath));
				}
			}
		}

		/// <summary>
		/// Factory for the child node used by both menu commands; subclasses override it to return
		/// their concrete SettingFileItem.
		/// </summary>
		protected virtual SettingFileItem CreateNewSettingFileItem()
		{
			return null;
		}

		protected virtual bool CreateNewPattern(string filePath)
		{
			return false;
		}

		/// <summary>
		/// Marks only the given item as current and clears the flag on every other SettingFileItem
		/// child. Passing null or an item that is not a child clears them all. The whole node is
		/// then saved to FileName.
		/// </summary>
		public void SetCurrent(SettingFileItem item)
		{
			foreach (var settingFileItem in Children.OfType<SettingFileItem>())
			{
				settingFileItem.IsCurrent = (item == settingFileItem);
			}
			ItemSerializer.Serializer.Save(FileName, this);
		}
	}
}
