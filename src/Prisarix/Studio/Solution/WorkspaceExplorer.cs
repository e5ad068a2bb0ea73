/*
 * Shows the studio's open workspace as a tree, with a toolbar holding a categorize toggle and
 * up/down buttons that move the selected item. Studio workspace events drive its life cycle.
 * Opening adds the workspace as the root and restores its saved categorized flag; closing clears
 * the tree and disables the buttons. Selection changes, right-clicks and double-clicks all copy
 * the selected item into the studio's active item, which the context menu and the view commands
 * then act on. Focus that reaches the current parent control is passed on to the tree.
 */
using System;
using System.Windows.Forms;
using Prisarix.Studio.Core.Localization;
using Language = Prisarix.Studio.Core.Localization.StudioCoreLocalizationDictionary;
using KitLanguage = Prisarix.Kit.Localization.KitLocalizationDictionary;
using Prisarix.Studio.Core.Solution.Commands;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF.TreeControl;
using Prisarix.Studio.Core;
using Prisarix.Platform.Localization;
using TreeControl = Prisarix.Studio.Forms.TreeControl;

namespace Prisarix.Studio.Solution
{
    using Studio = Prisarix.Studio.Core.Studio;

    /// <summary>
    /// The solution field is null until a workspace opens and again after it closes. The buttons
    /// are enabled only in between, so their handlers can use it.
    /// </summary>
    internal class WorkspaceExplorer : TreeControl
    {
        private readonly ToolStripButton catButton;
        private readonly ToolStripButton upButton;
        private readonly ToolStripButton downButton;
        private readonly EventHandler parentGotFocus;

        private Control parent;
        private IWorkspace solution;

        public WorkspaceExplorer() 
        {
            ToolStrip tool = new ToolStrip();
            ToolBar.TopToolStripPanel.Controls.Add(tool);

            // Items.Add(string) creates a ToolStripButton, so the cast yields that button;
            // CreateButton then sets its appearance.
            catButton = tool.Items.Add(String.Empty) as ToolStripButton;
            CreateButton.Categorize(catButton);
            catButton.Click += catButton_Click;

            tool.Items.Add(new ToolStripSeparator());

            upButton = tool.Items.Add(String.Empty) as ToolStripButton;
            CreateButton.Up(upButton);
            upButton.Click += upButton_Click;

            downButton = tool.Items.Add(String.Empty) as ToolStripButton;
            CreateButton.Down(downButton);
            downButton.Click += downButton_Click;

            // No workspace is loaded yet, so every button starts disabled;
            // WorkspaceEvents_WorkspaceOpened enables the toggle.
            catButton.Enabled = false;
            upButton.Enabled = false;
            downButton.Enabled = false;

            SelectedItemChanged += onSelectedItemChanged;

            TreeKeyDown += TreeView_KeyUp;
            TreeMouseUp += TreeView_MouseUp;
            DblClick += TreeView_DoubleClick;

            AttachStudioHandlers();

            GotFocus += WorkspaceExplorer_GotFocus;
            ParentChanged += WorkspaceExplorer_ParentChanged;
            // Storing one delegate instance lets ParentChanged later detach exactly the handler it
            // attached to the previous parent.
            parentGotFocus = Parent_GotFocus;

            // Documents are shown only while IsVisible is true; any item that is not an IDocument,
            // such as a project or the workspace, is always shown.
            VisibilityFilter = item =>
            {
                var document = item as IDocument;
                return document == null || document.IsVisible;
            };

            SortTable = DocumentsSorting();

            ExpandOnDoubleClick = false;
            SelectionMode = SelectionModeEnum.One;
        }

        /// <summary>
        /// Builds a sorted table whose four children carry the localized captions for File,
        /// Document, Image and Report, in that order.
        /// </summary>
        private SortTableItem DocumentsSorting()
        {
            var sortTable = new SortTableItem { IsSorted = true };
            sortTable.Children.Add(new SortTableItem { Text = Language.File.GetLocalizedString() });
            sortTable.Children.Add(new SortTableItem { Text = KitLanguage.Document.GetLocalizedString() });
            sortTable.Children.Add(new SortTableItem { Text = Language.Image.GetLocalizedString() });
            sortTable.Children.Add(new SortTableItem { Text = StudioKitLocalizationDictionary.Report.GetLocalizedString() });

            return sortTable;
        }

        private void WorkspaceExplorer_ParentChanged(object sender, EventArgs e)
        {
            // The explorer detaches from the old parent before attaching to the new one, so only
            // the current container forwards its focus. The field then remembers which control to
            // detach from next time.
            if (parent != null)
            {
                parent.GotFocus -= parentGotFocus;
            }
            if (Parent != null)
            {
                Parent.GotFocus += parentGotFocus;
            }

            parent = Parent;
        }

        private void Parent_GotFocus(object sender, EventArgs e)
        {
            Focus();
        }

        private void WorkspaceExplorer_GotFocus(object sender, EventArgs e)
        {
            Focus();
        }

        private void catButton_Click(object sender, EventArgs e)
        {
            // Flips the checked state. The workspace is then marked dirty and checked before the
            // tree is rebuilt with the new mode.
            if (catButton.Checked)
            {
                catButton.Checked = false;
            }
            else
            {
                catButton.Checked = true;
            }
            solution.SetDirty();
            solution.IsChecked = true;

            UpdateTree();
        }

        private void UpdateTree()
        {
            // Sorting is reset to None and every project gets the new flag. Up/down are enabled
            // only in flat mode: if the toggle is checked, both are disabled. ShowCategorized is
            // written only when it differs, so an unchanged value is not reassigned.
            Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            bool categorized = catButton.Checked;
            SetCategorized(categorized);
            upButton.Enabled = downButton.Enabled = !catButton.Checked;
            if (solution.ShowCategorized != catButton.Checked)
            {
                solution.ShowCategorized = catButton.Checked;
            }
            ExpandAll();
        }

        private void SetCategorized(Boolean categorized)
        {
            // Categorization is stored per project; the workspace root itself has no such flag
            // here.
            foreach (var project in solution.Projects)
            {
                project.IsCategorized = categorized;
            }
        }

        private void upButton_Click(object sender, EventArgs e)
        {
            MoveUpSelectedItem();
        }

        private void downButton_Click(object sender, EventArgs e)
        {
            MoveDownSelectedItem();
        }

        private void AttachStudioHandlers()
        {
            Studio.Instance.Events.WorkspaceEvents.Opened += WorkspaceEvents_WorkspaceOpened;
            Studio.Instance.Events.WorkspaceEvents.Closed += WorkspaceEvents_WorkspaceClosed;
            Studio.Instance.Events.WorkspaceEvents.ProjectAdded += WorkspaceEvents_ProjectAdded;
        }

        /// <summary>
        /// A newly added project becomes the selection and its node is expanded.
        /// </summary>
        private void WorkspaceEvents_ProjectAdded(IProject project)
        {
            SelectedItem = project;
            ExpandSelected();
        }

        /// <summary>
        /// A selected item that is not an IItemObject, or no selection, sets the active item to
        /// null.
        /// </summary>
        private void onSelectedItemChanged(object sender, EventArgs e)
        {
            ((IStudio)Studio.Instance).ActiveItem = SelectedItem as IItemObject;
        }

        private void TreeView_MouseUp(object? sender, MouseEventArgs e)
        {
            // The active item is set before the menu opens, so the bar's commands act on the
            // right-clicked item. The bar is looked up by the fixed key "Solution Explorer".
            if (e.Button == MouseButtons.Right && SelectedItem != null)
            {
                ((IStudio)Studio.Instance).ActiveItem = SelectedItem as IItemObject;
                Studio.Instance.Bars["Solution Explorer"].ShowContextMenu();
            }
        }

        private void TreeView_DoubleClick(object sender, EventArgs e)
        {
            // The active item is refreshed twice, through the selection handler and directly.
            // OpenViewCommand takes no arguments, so the active item set here is what the studio
            // has when it runs.
            onSelectedItemChanged(this, EventArgs.Empty);
            IItem item = SelectedItem;
            Studio.Instance.ActiveItem = item as IItemObject;
            if (item is IDocument)
            {
                var command = new OpenViewCommand();
                Studio.Instance.ExecuteCommand(command);
            }
        }

        /// <summary>
        /// This handler is attached to TreeKeyDown. F5 runs UpdateViewCommand only when the studio
        /// has an active document; other keys are ignored.
        /// </summary>
        private void TreeView_KeyUp(object? sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                if (Studio.Instance.ActiveDocument != null)
                {
                    Studio.Instance.ExecuteCommand(new UpdateViewCommand());
                }
            }
        }

        private void WorkspaceEvents_WorkspaceOpened(IWorkspace workspace)
        {
            catButton.Enabled = true;

            // Checked is set before the root is added and then overwritten with the workspace's
            // saved ShowCategorized. UpdateTree applies that flag: a saved false gives a flat tree
            // with up/down enabled.
            catButton.Checked = true;
            upButton.Enabled = false;
            downButton.Enabled = false;

            solution = Studio.Instance.Workspace;
            AddRoot(solution);

            catButton.Checked = solution.ShowCategorized;

            UpdateTree();
        }

        private void WorkspaceEvents_WorkspaceClosed(IWorkspace workspace)
        {
            // The tree and the active item are cleared before solution is nulled, so no node or
            // active item keeps pointing at the closed workspace.
            ClearTree();
            Studio.Instance.ActiveItem = null;
            solution = null;

            catButton.Enabled = false;
            upButton.Enabled = false;
            downButton.Enabled = false;

            catButton.Checked = false;
            upButton.Checked = false;
            downButton.Checked = false;
        }

        internal void RenameCurrent()
        {
        }
    }
}
