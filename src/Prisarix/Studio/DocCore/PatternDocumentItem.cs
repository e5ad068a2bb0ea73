/*
 * The document node of a pattern: a composite whose PatternDocumentColumnItem children are added
 * from its context menu and looked up by name. It reads its DocSchema from a DocPattern parent.
 * Derived types get SelectFile helpers that open a file dialog at a directory, require the chosen
 * file to lie inside that directory, and return its path relative to it. On cancel or rejection
 * they fall back to the supplied initial value.
 */
using Guard;
using Prisarix.Kit;
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Text;

namespace Prisarix.Studio.DocCore
{

	[ItemSerializable]
	public class PatternDocumentItem : ItemComposite
	{

		public PatternDocumentItem()
		{
			Text = KitLocalizationDictionary.Документ.GetLocalizedString();
		}

		public override IEnumerable<Enum> Images
		{
			get { return new List<Enum> { Platform.Images.Document }; }
		}

		public DocSchema DocSchema
		{
			get
			{
				// This throws whenever the parent is not a DocPattern, including when there is no
				// parent at all.
				if (Parent is not DocPattern parent) { throw new Exception("DocSchema is null"); }
				return parent.DocSchema;
			}
		}

		public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			List<ContextMenuCommandItem> lst = new List<ContextMenuCommandItem>();

			ContextMenuCommandItem itemAddCategory = new ContextMenuCommandItem("_addColumn", KitLocalizationDictionary.ДобавитьКолонку.GetLocalizedString())
			{
				Image = Platform.Images.NewItem,
				ClickDelegate = AddColumnClick,
				DisplayStyle = ItemDisplayStyle.Image
			};
			lst.Add(itemAddCategory);

			return lst;
		}
		private void AddColumnClick(MenuItemClickEventArgs eventArgs)
		{
			var column = new PatternDocumentColumnItem();
			Children.Add(column);
		}
		/// <summary>
		/// This is a linear scan that matches Text exactly. With duplicate names the first column
		/// wins, and null means no match.
		/// </summary>
		public PatternDocumentColumnItem? GetColumn(string column)
		{
			foreach (var item in Children)
			{
				var patternDocumentColumnItem = item as PatternDocumentColumnItem;
				if (patternDocumentColumnItem != null && patternDocumentColumnItem.Text == column)
				{
					return patternDocumentColumnItem;
				}
			}
			return null;
		}

		protected static string SelectFile(string path, string extension, string initFile)
		{
			return SelectFile(path, new[] { extension }, out var file) ? file : initFile;
		}

		protected static string SelectFile(string path, IReadOnlyList<string> extensions, string initFile)
		{
			return SelectFile(path, extensions, out var file) ? file : initFile;
		}
		/// <summary>
		/// This returns false on cancel or rejection, leaving result empty. A path with an
		/// extension is treated as a file and replaced by the full path of its directory, so
		/// "C:\tpl\a.docx" becomes "C:\tpl". A path without an extension is used exactly as passed.
		/// </summary>
		private static bool SelectFile(string path, IReadOnlyList<string> extensions, out string result)
		{
			result = string.Empty;

			if (string.IsNullOrEmpty(System.IO.Path.GetExtension(path)) == false)
			{
				path = System.IO.Path.GetFullPath(System.IO.Path.GetDirectoryName(path));
			}

			string fileName;
			// The filter string comes from GetFileFilters, and the directory is handed to the
			// dialog.
			var isFileSelected = CwPlatform.
				ResolveNotNull<IFileDialog>().
				ShowOpenDialog(out fileName, GetFileFilters(extensions), null, path);
            if (isFileSelected == false)
            {
                return false;
            }
            ThrowIf.Variable.IsNull(fileName, "fileName");
            ThrowIf.Variable.IsNull(path, "path");

            if (OS.CurrentOS == OsType.Linux)
            {
                // On Linux, the chosen name goes through LinuxToWindowsPathConverter before it is
                // resolved to a full path.
                fileName = Prisarix.Utils.OperationSystem.LinuxToWindowsPathConverter.Convert(fileName);
            }

            var _fileName = System.IO.Path.GetFullPath(fileName);

            // The prefix check ignores case because both sides are lowered. A file outside the
            // directory produces a message naming the directory, and the method returns false.
            if (_fileName.ToLower()
                .StartsWith(path.ToLower()) == false)
            {
                CwPlatform.
                    ResolveNotNull<IMessageBox>().
                    Show(String.
                             Format(KitLocalizationDictionary.
                                        НеобходимоУказатьФайлВнутриДиректории__0_.
                                        GetLocalizedString(), path));
                return false;
            }

            // The directory prefix is cut off, then at most one leading backslash. For directory
            // "C:\tpl" and file "C:\tpl\sub\a.docx" this gives "\sub\a.docx" and then
            // "sub\a.docx". A leading forward slash would stay.
            result = _fileName.
                Remove(0, path
                           .Length);
            if (result.StartsWith("\\")) { result = result.Remove(0, 1); }
            return true;
        }
		/// <summary>
		/// For ["docx", "xlsx"] this yields "*.docx | *.docx|*.xlsx | *.xlsx". An empty list yields
		/// an empty string.
		/// </summary>
		private static string GetFileFilters(IReadOnlyList<string> extensions)
		{
			var builder = new StringBuilder();
			var first = true;
			foreach (var item in extensions)
			{
				if (first == false) { builder.Append("|"); }
				builder.Append("*.");
				builder.Append(item);
				builder.Append(" | *.");
				builder.Append(item);
				first = false;
			}
			return builder.ToString();
		}
	}
}
