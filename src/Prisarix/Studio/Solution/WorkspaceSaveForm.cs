/*
 * Shows the workspace tree in a checkbox list, limited to the items the caller's predicate lets
 * through, with every checkable item ticked. When Yes is pressed, it saves each checked persistent
 * item with a depth-first walk, then saves the workspace itself if it is checked. A missing folder
 * during saving shows an error and cancels the Yes action. Cancel is disabled when the caller
 * passes closeCancelDisabled, which leaves only Yes and No.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Wf = System.Windows.Forms;

using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using Prisarix.Studio.Tree;
using Prisarix.Platform;
using Prisarix.Studio.Core.Localization;
using Language = Prisarix.Studio.Core.Localization.StudioCoreLocalizationDictionary;
using Prisarix.Studio.Localization;
using Prisarix.Platform.Localization;
using PlatformIfaces = Prisarix.Platform.PlatformIfaces;

namespace Prisarix.Studio.Solution
{
    /// <summary>
    /// Dialog listing the workspace tree with checkboxes; on Yes, the checked persistent items are
    /// saved.
    /// </summary>
    public class WorkspaceSaveForm : Form
    {
        private IContainer components = null;

        private Buttons _buttons;
        private Label _askLabel;
        private TreeControl _items;

        /// <summary>
        /// Because the Obsolete attribute is marked as an error, any call to this constructor fails
        /// to compile; it only builds the controls and adds no root.
        /// </summary>
        [Obsolete("Только для AutoTestWindowHasMinSize", true)]
        public WorkspaceSaveForm()
        {
            InitializeComponent();
        }

        public WorkspaceSaveForm(Boolean closeCancelDisabled, Predicate<IItem> filter)
        {
            InitializeComponent();
            _items.VisibilityFilter = filter;
            _items.AddRoot(WorkspaceExtension.Workspace);
            _items.ExpandAll();
            // Every checkable item starts checked, so by default everything is saved.
            SetChecked(WorkspaceExtension.Workspace.Children);

            // When closing cannot be cancelled, only Yes and No are left available.
            _buttons.ButtonCancel.Enabled = !closeCancelDisabled;
            _items.CheckBoxes = true;
        }

        /// <summary>
        /// This walks the workspace's own items, not the filtered tree, so items that the filter
        /// hides are ticked too, and SaveItems later saves them as well.
        /// </summary>
        private void SetChecked(IItemCollection<IItem> nodes)
        {
            foreach (IItem node in nodes)
            {
                if (node.IsCheckable) node.IsChecked = true;
                IItemComposite childs = node as IItemComposite;
                if (childs != null)
                {
                    SetChecked(childs.Children);
                }
            }
        }

        /// <summary>
        /// Walks the tree depth-first. Children are visited even when their parent is unchecked or
        /// cannot be saved.
        /// </summary>
        private void SaveItems(IItemCollection<IItem> nodes)
        {
            foreach (IItem node in nodes)
            {
                if (node.IsCheckable)
                {
                    // An unset checkbox state counts as unchecked.
                    if (node.IsChecked.GetValueOrDefault(false))
                    {
                        if (node is IPersistent persistent)
                        {
                            persistent.Save();
                        }
                    }
                }

                // Recursion happens whether or not the parent was saved, so a checked child under
                // an unchecked project is still saved.
                if (node is IItemComposite childs)
                {
                    SaveItems(childs.Children);
                }
            }
        }

        private void _buttons_Yes(object sender, CancelEventArgs e)
        {
            try
            {
                // Children are saved before the workspace file itself.
                SaveItems(WorkspaceExtension.Workspace.Children);
                // SetChecked never touches the workspace node, so this depends on IsChecked having
                // been set elsewhere, such as by the explorer's categorize button.
                if (WorkspaceExtension.Workspace.IsChecked.GetValueOrDefault(false))
                    ((IPersistent)WorkspaceExtension.Workspace).Save();
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                CwPlatform.ResolveNotNull<PlatformIfaces.IMessageBox>().Show(
                    Language.FolderNotFound.GetLocalizedString(),
                    PlatformLocalizationDictionary.ErrorCaption,
                    PlatformIfaces.MessageBoxButton.OK,
                    PlatformIfaces.MessageBoxImage.Error);
                // Items saved before the exception stay saved. Only DirectoryNotFoundException is
                // caught here; any other exception thrown by Save propagates to the caller.
                e.Cancel = true;
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkspaceSaveForm));
            this._buttons = new Prisarix.Studio.Forms.Buttons();
            this._askLabel = new System.Windows.Forms.Label();
            this._items = new Prisarix.Studio.Forms.TreeControl();
            this.SuspendLayout();
            // 
            // _buttons
            // 
            this._buttons.ButtonsFlags = ((Prisarix.Studio.Forms.ButtonsFlags)((Prisarix.Studio.Forms.ButtonsFlags.No | Prisarix.Studio.Forms.ButtonsFlags.Yes | Prisarix.Studio.Forms.ButtonsFlags.Cancel)));
            this._buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._buttons.Location = new System.Drawing.Point(0, 336);
            this._buttons.Name = "_buttons";
            this._buttons.Size = new System.Drawing.Size(492, 30);
            this._buttons.TabIndex = 0;
            this._buttons.Yes += new System.ComponentModel.CancelEventHandler(this._buttons_Yes);
            // 
            // _askLabel
            // 
            this._askLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._askLabel.Location = new System.Drawing.Point(0, 0);
            this._askLabel.Name = "_askLabel";
            this._askLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this._askLabel.Size = new System.Drawing.Size(492, 25);
            this._askLabel.TabIndex = 1;
            this._askLabel.Text = Language.QuestionSave.GetLocalizedString();
            this._askLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // _items
            // 
            this._items.Dock = System.Windows.Forms.DockStyle.Fill;
            this._items.Location = new System.Drawing.Point(0, 25);
            this._items.Name = "_items";
            this._items.Padding = new System.Windows.Forms.Padding(3);
            this._items.ShowImages = true;
            this._items.Size = new System.Drawing.Size(492, 311);
            this._items.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            this._items.TabIndex = 2;
            this._items.CheckBoxes = true;
            // 
            // WorkspaceSaveForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 366);
            this.Controls.Add(this._items);
            this.Controls.Add(this._askLabel);
            this.Controls.Add(this._buttons);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(450, 350);
            this.Name = "WorkspaceSaveForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Prisarix.Platform.Localization.LocalizationManager.Localize<Prisarix.PlatformLocalizationDictionary>(Prisarix.PlatformLocalizationDictionary.WorkspaceSaveTitle);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
