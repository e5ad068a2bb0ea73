/*
 * Adds a file from disk to the active project. Do shows the shared open-file dialog starting in
 * the project's folder and rejects a path the project already lists, comparing paths
 * case-insensitively. It then chooses a document type with FindDocType, which reads the file's
 * declared type name. Finally it creates and loads the document, adds it to the active item's
 * children, saves the project and makes the new document active.
 */
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.Core.UI.Commands;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Prisarix.Studio.Core.Solution.Commands
{
    public sealed class AddExistingFileCommand : StudioCommand
    {
        public AddExistingFileCommand(IMessageBox messageBox)
            : base(messageBox)
        { }

        /// <summary>
        /// Offered only when the active item is a project, and Do relies on this when it casts
        /// ActiveItem.
        /// </summary>
        public override bool Supported => Studio.Instance.ActiveItem is IProject;

        public override bool Enabled => true;

        public override void Do()
        {
            IProject project = Studio.Instance.ActiveItem as IProject;
            DialogResult ret = OpenFileCommand.ShowOpenFileDialog(
                Studio.Instance.DocTypes,
                Path.GetDirectoryName(((IPersistent)Studio.Instance.ActiveItem).Path),
                out ItemType type,
                out string path
            );
            if (ret != DialogResult.OK)
            {
                return;
            }
            // Paths are compared after ToLower, so C:\A.txt and c:\a.txt count as the same file;
            // the user gets the message and nothing is added.
            foreach (IDocument doc in project.Documents)
            {
                if (((IPersistent)doc).Path.ToLower() != path.ToLower())
                {
                    continue;
                }
                MessageBoxOutput.Show(
                    StudioCoreLocalizationDictionary.ProjectIncludesFileMessage.GetLocalizedString(),
                    StudioCoreLocalizationDictionary.ProjectIncludesFileCaption.GetLocalizedString()
                );
                return;
            }
            IDocumentType docType = AddExistingFileCommand.FindDocType(path);
            // If the type's Create returns something that is not a document, the command stops
            // without adding anything.
            if (((IItemType)docType).Create() is not IDocument doc2)
            {
                return;
            }
            // The fallback any-file type goes through Create(path), while a recognised type is
            // loaded with Open(path).
            if (docType is AnyFileDocumentType)
            {
                ((IPersistent)doc2).Create(path);
            }
            else
            {
                ((IPersistent)doc2).Open(path);
            }
            ((IItemComposite)Studio.Instance.ActiveItem).Children.Add(doc2);
            ((IPersistent)project).Save();
            Studio.Instance.ActiveItem = doc2;
        }

        private static IDocumentType FindDocType(string path)
        {
            string docTypeName = string.Empty;
            // Any exception from loading is swallowed and leaves the name empty, so the lookup
            // below falls back to the any-file type.
            try
            {
                DocReport doc = DocReport.LoadDocument(path);
                if (doc is not null)
                {
                    docTypeName = doc.Type;
                }
            }
            catch (Exception)
            {
            }
            // The first registered type whose name equals the file's declared type is used; with
            // no match, a new AnyFileDocumentType instance is used.
            IDocumentType docType = Studio.Instance.DocTypes
                .FirstOrDefault(type => ((IItem)type).Name == docTypeName)
                ?? new AnyFileDocumentType();
            return docType;
        }
    }
}
