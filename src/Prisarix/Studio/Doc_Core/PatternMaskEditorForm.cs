/*
 * Modal dialog for composing a mask string: callers fill the tree with SetRoot or AddRoot, may
 * narrow it with Filter, preset Mask, call ShowEditor, then read Mask back once the dialog closes.
 * Double-clicking a tree item that is an IMaskField inserts its Prefix, PathName and Suffix into
 * the text box at the caret.
 */
using System.Windows.Forms;
using Prisarix.Kit.Doc_Core;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Properties;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Doc_Core
{
    public partial class PatternMaskEditorForm : Form, IDocPatternMaskEditor
    {
        public PatternMaskEditorForm()
        {
            // The icon is set before InitializeComponent, which then builds the tree, text box and
            // close button.
            Icon = PlatformResources.AppIcon;
            InitializeComponent();
        }

        #region IDocPatternMaskEditor Members

        public void ShowEditor()
        {
            ShowDialog();
        }

        /// <summary>
        /// Clears the tree first, so the given composite becomes the only root; AddRoot keeps
        /// existing roots and appends.
        /// </summary>
        public void SetRoot(IItemComposite composite)
        {
            _treeControl.ClearTree();
            _treeControl.AddRoot(composite);
            _treeControl.ExpandAll();
        }

        public void AddRoot(IItemComposite composite)
        {
            _treeControl.AddRoot(composite);
            _treeControl.ExpandAll();
        }

        /// <summary>
        /// Passes straight through to the tree's VisibilityFilter; null means no filtering, as the
        /// designer sets it.
        /// </summary>
        public System.Predicate<IItem> Filter
        {
            get { return _treeControl.VisibilityFilter; }
            set { _treeControl.VisibilityFilter = value; }
        }

        #endregion

        private void CloseButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void TreeControl_DblClick(object sender, System.EventArgs e)
        {
            // Items that are not IMaskField are ignored, so double-clicking a group node changes
            // nothing.
            IMaskField maskField = _treeControl.SelectedItem as IMaskField;
            if (maskField != null)
            {
                if (_maskTextBox.SelectionStart >= 0)
                {
                    string oldText = _maskTextBox.Text;
                    // Splits the text at the caret. For "ab|cd", before is "ab" and after is "cd".
                    string textBeforeCaret = oldText.Substring(0, _maskTextBox.SelectionStart);
                    string textAfterCaret = oldText.Substring(_maskTextBox.SelectionStart, oldText.Length - _maskTextBox.SelectionStart);

                    _maskTextBox.Text = textBeforeCaret + maskField.Prefix + maskField.PathName + maskField.Suffix + textAfterCaret;
                    // The caret moves past PathName plus two characters. With before length 4 and
                    // PathName length 5, the caret lands at 11.
                    _maskTextBox.SelectionStart = textBeforeCaret.Length + maskField.PathName.Length + 2;
                }
                else
                {
                    _maskTextBox.Text += maskField.Prefix + maskField.PathName + maskField.Suffix;
                }

            }
        }

        public string Mask
        {
            get { return _maskTextBox.Text; }
            set { _maskTextBox.Text = value; }
        }
    }
}
