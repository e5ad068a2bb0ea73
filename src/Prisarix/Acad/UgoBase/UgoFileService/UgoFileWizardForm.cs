/*
 * Provides a dialog that lists UGO base files as children of a root tree item and lets the user
 * attach or detach them through the resolved IUgoBaseComponent. SetData must be called before the
 * toolbar buttons are used, because the handlers add to and remove from the stored root. Adding
 * asks for a single .dwg file, registers it with the component, reloads the base and only then
 * shows the file in the tree. Removing detaches the selected file item and drops it from the tree.
 * Selecting a UgoRootFileItem disables the remove button.
 */
using System;
using System.Windows.Forms;
using Prisarix.Platform;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Acad.UgoBase.UgoFileService
{
    /// <summary>
    /// Диалог управления файлами УГО. 
    /// </summary>
    internal partial class UgoFileWizardForm : Form
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="UgoFileWizardForm"/>.
        /// </summary>
        public UgoFileWizardForm()
        {
            _ugoBaseComponent = CwPlatform.ResolveNotNull<IUgoBaseComponent>();
            InitializeComponent();
        }
        
        public void SetData(ItemComposite root)
        {
            _root = root;
            _treeControl.AddRoot(root);
            _treeControl.SelectedItem = root;
            _treeControl.ExpandAll();
        }

        #region Обработчики

        private void _closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void _addFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.InitialDirectory = @"c:\";
                ofd.Filter = @"dwg files (*.dwg)|*.dwg";
                ofd.FilterIndex = 1;
                ofd.RestoreDirectory = true;
                ofd.Multiselect = false;

                if (ofd.ShowDialog(this) != DialogResult.OK)
                    return;

                var fileName = ofd.FileName;

                // If the component rejects the file, nothing is reloaded and nothing is added to
                // the tree.
                if (!_ugoBaseComponent.AddUgoFile(fileName))
                    return;

                _ugoBaseComponent.ReloadUgoBase();

                var fileItem = new UgoFileItem {Text = fileName};

                // The item's Text is the full path chosen in the dialog, which is what the remove
                // handler later passes back to the component.
                _root.Children.Add(fileItem);

                _treeControl.ExpandAll();
            }
        }

        private void _remFile_Click(object sender, EventArgs e)
        {
            var fileItem = _treeControl.SelectedItem as UgoFileItem;

            if (fileItem == null)
                return;

            // The component's result is not checked, so the item is removed from the tree in any
            // case.
            _ugoBaseComponent.RemUgoFile(fileItem.Text);
            
            _root.Children.Remove(fileItem);

            _treeControl.ExpandAll();
        }

        private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
        {
            var item = _treeControl.SelectedItem;
            // The remove button is disabled for a UgoRootFileItem and enabled for any other
            // selection. The click handler also ignores anything that is not a UgoFileItem.
            _remFile.Enabled = !(item is UgoRootFileItem);
        }

        #endregion

        #region Поля

        private readonly IUgoBaseComponent _ugoBaseComponent;
        private ItemComposite _root;
        #endregion
    }
}
