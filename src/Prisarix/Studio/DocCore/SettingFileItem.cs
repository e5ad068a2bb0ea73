/*
 * A template file entry under a SettingsItem. Its Text mirrors FileName, and its check state is
 * IsCurrent. The context menu can make it current, remove it or edit it, and making it current is
 * delegated to the parent's SetCurrent. Editing resolves the file against the settings file's
 * directory, loads a pattern through an overridable loader, shows the pattern editor, and saves
 * only after a Yes answer.
 */
using Prisarix.Kit;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;

namespace Prisarix.Studio.DocCore
{
	public class SettingFileItem : Item
	{
		private String _fileName;
		private Boolean _isCurrent;

		public override IEnumerable<Enum> Images
		{
			get { return new List<Enum> { Platform.Images.Access }; }
		}

		public override Boolean IsCheckable => true;

		public override List<ContextMenuCommandItem> GetMenuItems(Boolean isReadOnly)
		{
			var lst = new List<ContextMenuCommandItem>();

			var itemSetCurrent = new ContextMenuCommandItem("_setCurrentTemplate", KitLocalizationDictionary.
                                                                                        УстановитьАктивнымШаблоном.
                                                                                        GetLocalizedString())
			{
				Image = Platform.Images.ActiveTemplate,
				ClickDelegate = SetCurrentClick
			};
			lst.Add(itemSetCurrent);

			var itemRemove = new ContextMenuCommandItem("_removeTemplate", KitLocalizationDictionary.УдалитьШаблон.GetLocalizedString())
			{
				Image = Platform.Images.Remove,
				ClickDelegate = RemoveClick
			};
			lst.Add(itemRemove);

			var itemEdit = new ContextMenuCommandItem("_editTemplate", KitLocalizationDictionary.
                                                                           РедактироватьШаблон.
                                                                           GetLocalizedString())
			{
				Image = Platform.Images.EditTemplate,
				ClickDelegate = EditClick
			};
			lst.Add(itemEdit);

			return lst;
		}

		private void SetCurrentClick(MenuItemClickEventArgs eventArgs)
        {
            SetThisCurrent();
        }

		protected void EditClick(MenuItemClickEventArgs eventArgs)
		{
			Edit();
		}

		/// <summary>
		/// The base LoadPattern returns null, so Edit stops here unless a derived type overrides
		/// the loader.
		/// </summary>
		public virtual void Edit()
		{
			var path = GetFilePath();

			var pattern = LoadPattern(path);
			if (pattern == null) { return; }

			CwPlatform.ResolveNotNull<IDocCoreUIService>().ShowPatternEditorForm(pattern.DocSchema, pattern);
			// The save question is asked only after the editor call returns. Any answer other than
			// Yes skips Save.
			if (CwPlatform.
				ResolveNotNull<IMessageBox>().
				Show(KitLocalizationDictionary.СохранитьИзмененияВШаблоне_.
						 GetLocalizedString(),
					 PlatformLocalizationDictionary.
						 Question,
					 MessageBoxButton.
						 YesNo,
					 MessageBoxImage.
						 QuestionMark) == DialogResult.Yes)
			{
				pattern.Save();
			}
		}

		/// <summary>
		/// This throws without a SettingsItem parent. A settings file "C:\cfg\settings.xml" and
		/// FileName "tpl\a.docx" combine to "C:\cfg" plus "tpl\a.docx".
		/// </summary>
		protected String GetFilePath()
		{
			var typedParent = Parent as SettingsItem;

			if (typedParent == null)
			{
				throw new Exception("Invalid parent");
			}

 			var path = System.IO.Path.GetDirectoryName(typedParent.FileName);
			path = OS.PathCombiner.Combine(path, FileName);
			return path;
		}

		protected void RemoveClick(MenuItemClickEventArgs eventArgs)
        {
            var parent = Parent;

            // An item without a parent is left as it is.
            if (parent == null)
            {
                return;
            }

            parent.Children.Remove(this);
        }

		[ItemPropertySerializable]
		public String FileName
		{
			get { return _fileName; }
			set
			{
				_fileName = value;
				// Keeping Text equal to FileName makes the tree label show the stored file name.
				Text = _fileName;
			}
		}

		[ItemPropertySerializable]
		public Boolean IsCurrent
		{
			get => _isCurrent;
			// This has no equality guard, so every assignment raises OnCheckedChanged, and the
			// text is then colored blue when current.
			set
			{
				_isCurrent = value;
				OnCheckedChanged();
				TextColor = _isCurrent ? CwColors.Blue : CwSystemColors.ControlTextBrushColor;
			}
		}

		public override Boolean? IsChecked
		{
			get => IsCurrent;
            // The assigned value is ignored. Any assignment, including false or null, makes this
            // item current through the parent.
            set => SetThisCurrent();
        }

		protected void SetThisCurrent()
        {
            // This throws when the parent is not a SettingsItem.
            if (!(Parent is SettingsItem typedParent))
            {
                throw new Exception("Invalid parent");
            }
            typedParent.SetCurrent(this);
        }

		protected virtual IPattern? LoadPattern(String path)
		{
			return null;
		}
	}
}
