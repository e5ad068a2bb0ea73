/*
 * Lets the user pick a document file and opens it, and supplies the shared open-file dialog that
 * other commands reuse. ShowOpenFileDialog builds the filter through GetFilter. GetFilter also
 * refills the static FilterIndToTypeInd table, which maps each filter entry to the position of its
 * type in the list passed in. After the dialog closes, that table turns the chosen filter back
 * into a type. Do then creates a document of that type, opens the file, shows a view for it, adds
 * it to the workspace documents and raises the opened event.
 */
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core.UI.Commands;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Prisarix.Reflection;
using DialogResult = System.Windows.Forms.DialogResult;
using ItemType = Prisarix.Studio.Solution.ItemType;

namespace Prisarix.Studio.Core.Solution.Commands
{
    public class OpenFileCommand : StudioCommand
    {
        public OpenFileCommand(IMessageBox messageBox)
            : base(messageBox)
        { }

        public override bool Enabled => true;

        public override void Do()
        {
            DialogResult dr = ShowOpenFileDialog(Studio.Instance.DocTypes, null, out ItemType type, out string path);
            if (dr != DialogResult.OK)
            {
                return;
            }
            DocType docType = type as DocType;
            IDocument doc = docType.Create() as IDocument;
            ((IPersistent)doc).Open(path);
            Studio.Instance.MainForm.Browser.OpenView(doc);
            ((Workspace)Studio.Instance.Workspace).Documents.Add(doc);
            Studio.Instance.Events.DocumentEvents.RaiseDocumentOpened(doc);
        }

        internal static DialogResult ShowOpenFileDialog(IEnumerable items, string directory, out ItemType type, out string path)
        {
            // An items value that is already an IList<object> is reused; anything else is copied
            // once, so the sequence can be walked again after GetFilter.
            IList<object> arrItems = items as IList<object> ?? items.Cast<object>().ToList();
            path = null;
            type = null;
            OpenFileDialog dlg = new OpenFileDialog();
            if (!string.IsNullOrEmpty(directory) && System.IO.Directory.Exists(directory))
            {
                dlg.InitialDirectory = directory;
            }
            dlg.Multiselect = false;
            dlg.Filter = OpenFileCommand.GetFilter(arrItems);
            DialogResult dr = Studio.Instance.MainForm.ShowDialog(dlg);
            if (dr != DialogResult.OK)
            {
                return dr;
            }
            path = dlg.FileName;
            // FilterIndex counts from 1 and the table from 0. Example: with types [A, B, C] where
            // A is skipped, B gets key 0 and C gets key 1; picking FilterIndex 2 looks up key 1,
            // which gives type index 2, C.
            int typeInd = (int)OpenFileCommand.FilterIndToTypeInd[dlg.FilterIndex - 1];
            IEnumerator<object> typesEnum = arrItems.GetEnumerator();
            // The loop steps typeInd+1 times because the first MoveNext lands on element 0.
            for (int i = 0; i <= typeInd; i++)
            {
                typesEnum.MoveNext();
            }
            type = typesEnum.Current as ItemType;
            return dr;
        }
        /// <summary>
        /// Shared by all calls and cleared and refilled by each GetFilter, so it always matches the
        /// filter of the most recent dialog.
        /// </summary>
        static readonly Hashtable FilterIndToTypeInd = new Hashtable();

        private static string GetFilter(IEnumerable items)
        {
            StringBuilder filter = new StringBuilder();
            OpenFileCommand.FilterIndToTypeInd.Clear();
            bool isAdd = false;
            int filterInd = -1;
            int typeInd = -1;
            foreach (ItemType type in items)
            {
                typeInd++;
                // Only types marked User, plus the any-file type, get an entry; typeInd still
                // counts skipped types, so the stored indexes line up with items.
                if (!type.User && type.GetType() != typeof(AnyFileDocumentType))
                {
                    continue;
                }
                string exts = OpenFileCommand.GetExtsString(type.FileExt);
                if (string.IsNullOrEmpty(exts))
                {
                    continue;
                }
                filterInd++;
                if (isAdd)
                {
                    filter.Append("|");
                }
                else
                {
                    isAdd = true;
                }
                // Each entry has the form Name(patterns)|patterns, the text-and-pattern pair the
                // dialog's Filter expects, e.g. Doc(*.x;*.y)|*.x;*.y; entries are joined with |.
                filter.Append(type.Name);
                filter.Append("(");
                filter.Append(exts);
                filter.Append(")|");
                filter.Append(exts);
                OpenFileCommand.FilterIndToTypeInd.Add(filterInd, typeInd);
            }
            return filter.ToString();
        }

        private static string GetExtsString(IReadOnlyCollection<string> exts)
        {
            StringBuilder retVal = new StringBuilder();
            // A null or empty extension list gives an empty string, which makes GetFilter skip the
            // type.
            if (exts is null || exts.Count == 0)
            {
                return retVal.ToString();
            }
            bool isFirst = true;
            // Extensions are stored without the dot, so {"x","y"} becomes *.x;*.y.
            foreach (string ext in exts)
            {
                if (!isFirst)
                {
                    retVal.Append(";");
                }
                else
                {
                    isFirst = false;
                }
                retVal.Append("*.");
                retVal.Append(ext);
            }
            return retVal.ToString();
        }
    }
}
