/*
 * Drives the new-project dialog. The constructor fills the combo boxes from saved history and
 * picks a project type, and the change handlers keep the project name, workspace name, directory
 * and database path in step with each other. Validation results are kept only in the
 * ErrorProvider: InvalidPath reads them back, CheckErrors enables OK from that, and UpdateComment
 * previews the target path. On OK the form either creates a new workspace, closing the open one
 * first, or adds a project to the open workspace, and then records the entered values in history.
 * A group of key handlers stops an Enter that closes a dropped-down combo box from also confirming
 * the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Prisarix.Data.DbSourceFile;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils.IO;
using static Prisarix.OS;
using System.Collections.Generic;
using Prisarix.Studio.Core.Solution.Commands;
using Prisarix.Studio.Core.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Studio.Solution
{
    internal sealed partial class NewProjectForm : Form
    {
        #region -- Fields ---------------------------------------------------------

        /// <summary>
        /// Action index remembered while the workspace item type forces the action to 0, so it can
        /// be restored when another type is selected.
        /// </summary>
        private int _workspaceActionIndex;
        /// <summary>
        /// Maximum number of entries kept in each history list, except the default-database flag,
        /// which keeps one.
        /// </summary>
        private const int _historySize = 8;
        /// <summary>
        /// Set when Enter arrives while a combo box list is dropped down. _buttons_OK then cancels,
        /// and any later KeyDown in the name, directory or database box clears it.
        /// </summary>
        private bool _ignoreOkButton;

        private string
            _defaultName = string.Empty,
            _workspaceName = string.Empty,
            _directory = string.Empty,
            _workspaceDirectory = string.Empty;

        /// <summary>
        /// Format string filled by UpdateComment with the type text as {0} and the full target path
        /// as {1}.
        /// </summary>
        private readonly string _comment = LocalizationManagerExtension.GetLocalizedString(StudioCoreLocalizationDictionary.CreateProjectPreview);

        #endregion

        #region -- Construction ---------------------------------------------------

        public NewProjectForm()
        {
            InitializeComponent();

            // History keys are the form name plus the control name, and _buttons_OK writes under
            // the same keys.
            _nameBox.Items.AddRange(History.Load(base.Name + _nameBox.Name));

            _directoryBox.Items.AddRange(History.Load(base.Name + _directoryBox.Name));
            // With no directory history, the box starts at the user's Documents folder. Otherwise
            // the first history entry is selected.
            if (_directoryBox.Items.Count == 0)
                _directoryBox.Text = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            else
                _directoryBox.SelectedIndex = 0;

            _workspaceNameBox.Items.AddRange(History.Load(base.Name + _workspaceNameBox.Name));

            _dbPathBox.Items.AddRange(History.Load(base.Name + _dbPathBox.Name));
            // Runs while _isDefaultDb.CheckedChanged is already wired in the designer, so a
            // restored value also refreshes the database controls.
            LoadIsDefaultDbFromHistory();

            IItem type = null;

            var projectTypes = History.Load(base.Name + _typesList.Name);
            if (projectTypes.Length > 0)
            {
                // The saved type name is used to look up a child. If nothing is found, the
                // fallback below picks one by index.
                type = WorkspaceExtension.ProjectTypes.Children[projectTypes[0]];
            }

            if (type == null)
            {
                type = WorkspaceExtension.ProjectTypes.Children[WorkspaceExtension.ProjectTypes.Children.Count > 0 ? 1 : 0];
            }
            // The filter is set before Items so the list is built without the workspace item type.
            _typesList.Filter = IsProjectType;
            _typesList.Items = WorkspaceExtension.ProjectTypes.Children;
            // Set before SelectedItemChanged is subscribed, so the handler does not run for the
            // initial selection and the description box stays unfilled until the user picks a
            // type.
            _typesList.SelectedItem = type;

            _workspaceAction.SelectedIndex = _workspaceActionIndex = 0;
            // Both conditions leave the action disabled at start. It is enabled only in
            // _typesList_SelectedItemChanged when a workspace is open and a project type is
            // chosen.
            if (!WorkspaceExtension.Workspace.IsOpened)
                _workspaceAction.Enabled = false;

            if (WorkspaceExtension.Workspace.IsOpened && WorkspaceExtension.Workspace.Projects.Count > 0)
                _workspaceAction.Enabled = false;

            // These run before the TextChanged handlers below are attached, so the initial values
            // are not validated through those handlers. UpdateDbBox calls CheckErrors itself.
            UpdateNameBox();
            UpdateWorkspaceBox();

            UpdateDbBox();
            UpdateComment();

            _typesList.SelectedItemChanged += _typesList_SelectedItemChanged;
            _nameBox.TextChanged += _nameBox_TextChanged;
            _directoryBox.TextChanged += _directoryBox_TextChanged;
            _workspaceNameBox.KeyPress += _workspaceNameBox_KeyPress;
            _workspaceNameBox.TextChanged += _workspaceNameBox_TextChanged;
            _createWorkspaceDirectory.CheckedChanged += _createWorkspaceDirectory_CheckedChanged;
            _workspaceAction.SelectedIndexChanged += _workspaceAction_SelectedIndexChanged;
            _dbPathBox.TextChanged += _dbPathBox_TextChanged;

            var lv = new Prisarix.Studio.Forms.ListView(_typesList);
            lv.Initialize();

            // Enter anywhere on the form clicks OK, which is why the combo-box Enter handling
            // below is needed.
            AcceptButton = _buttons.ButtonOK;
        }

        private void LoadIsDefaultDbFromHistory()
        {
            string[] isDefaultDb = Prisarix.Studio.Utils.History.Load(base.Name + _isDefaultDb.Name);
            // default(int) is 0, so an empty history keeps the designer's checked state.
            if (isDefaultDb.Length == default(int))
            {
                return;
            }

            // Compared with true.ToString(), which is the form _buttons_OK stores through
            // Checked.ToString().
            _isDefaultDb.Checked = (isDefaultDb[0] == true.ToString());
        }

        static bool IsProjectType(IItem item)
        {
            // Used as the list filter. It hides the item equal to the workspace's own item type.
            return item != WorkspaceExtension.Workspace.ItemType;
        }

        #endregion

        #region -- Events ---------------------------------------------------------

        private void _typesList_SelectedItemChanged(object sender, EventArgs e)
        {
            UpdateNameBox();
            _typeDescriptionBox.Text = _typesList.SelectedItem.Description;

            // Choosing the workspace type saves the current action, forces "create new workspace"
            // and disables every workspace-related control.
            if (_typesList.SelectedItem == WorkspaceExtension.Workspace.ItemType)
            {
                _workspaceActionIndex = _workspaceAction.SelectedIndex;
                _workspaceAction.SelectedIndex = 0;
                _workspaceAction.Enabled =
                    _workspaceNameBox.Enabled =
                    _workspaceNameLabel.Enabled =
                    _createWorkspaceDirectory.Enabled = false;
            }
            else
            {
                if (WorkspaceExtension.Workspace.IsOpened)
                {
                    _workspaceAction.Enabled = true;
                    // Setting SelectedIndex to its current value raises no SelectedIndexChanged,
                    // so the handler is called directly to reapply that mode.
                    if (_workspaceAction.SelectedIndex == _workspaceActionIndex)
                        _workspaceAction_SelectedIndexChanged(this, EventArgs.Empty);
                    else
                        _workspaceAction.SelectedIndex = _workspaceActionIndex;
                }
                _createWorkspaceDirectory.Enabled = true;
                UpdateWorkspaceBox();
            }

            UpdateComment();
        }

        private void UpdateNameBox()
        {
            // The name is replaced only while it still equals the last generated default. For
            // example, once the user types "Alpha" while _defaultName is "Project1", changing the
            // type or directory leaves "Alpha" in place.
            if (_defaultName == _nameBox.Text && _typesList.SelectedItem != null)
            {
                // The new default comes from IO.GetNewFileName with the current directory and the
                // selected type's text, and is stored so later calls can recognise it.
                _nameBox.Text = _defaultName = IO.GetNewFileName(_directoryBox.Text, _typesList.SelectedItem.Text, null, null, null);
            }
        }

        private void _browse_Click(object sender, EventArgs e)
        {
            var folderBrowserDialog = new FolderBrowserDialog { ShowNewFolderButton = true };
            if (folderBrowserDialog.ShowDialog(this) != DialogResult.OK)
                return;

            _directoryBox.Text = folderBrowserDialog.SelectedPath;
        }

        private void _createWorkspaceDirectory_CheckedChanged(object sender, EventArgs e)
        {
            UpdateWorkspaceBox();
            UpdateComment();
        }

        private void UpdateWorkspaceBox()
        {
            // With its own folder, the workspace name is editable and gets back any name stashed
            // earlier. Without it, the typed name is stashed and the box mirrors the project name.
            if (_createWorkspaceDirectory.Checked)
            {
                _workspaceNameBox.Enabled = _workspaceNameLabel.Enabled = true;
                if (_workspaceName != string.Empty)
                    _workspaceNameBox.Text = _workspaceName;
            }
            else
            {
                if (_workspaceNameBox.Enabled)
                    _workspaceName = _workspaceNameBox.Text;
                _workspaceNameBox.Enabled = _workspaceNameLabel.Enabled = false;
                _workspaceNameBox.Text = _nameBox.Text;
            }
        }

        private void UpdateDbBox()
        {
            // The first database-path history entry, if any, becomes the initial path before
            // validation and the OK-button update.
            if (_dbPathBox.Items.Count != 0)
                _dbPathBox.Text = _dbPathBox.Items[0].ToString();
            UpdateDbPathErrorState();
            CheckErrors();
        }

        private void _workspaceAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 creates a new workspace and index 1 adds to the open one. _directory and the
            // directory box swap on each change, so each mode keeps its own folder.
            if (_workspaceAction.SelectedIndex == 0)
            {
                _createWorkspaceDirectory.Enabled = true;
                UpdateWorkspaceBox();

                // The swap happens only once index 1 has been visited. Example: the box shows
                // /work and the workspace file is /ws/a.csw. Choosing 1 shows /ws and stores
                // /work, and choosing 0 shows /work again and stores /ws.
                if (_directory != string.Empty)
                {
                    string buffer = _directory;
                    _directory = _directoryBox.Text;
                    _directoryBox.Text = buffer;
                }
            }
            else
            {
                if (_workspaceNameBox.Enabled)
                    _workspaceName = _workspaceNameBox.Text;
                _workspaceNameBox.Enabled = _workspaceNameLabel.Enabled = false;
                _workspaceNameBox.Text = WorkspaceExtension.Workspace.Name;
                _createWorkspaceDirectory.Enabled = false;

                string buffer = _directoryBox.Text;
                if (_directory == string.Empty)
                    _directory = _workspaceDirectory = Path.GetDirectoryName(WorkspaceExtension.Workspace.Path);
                _directoryBox.Text = _directory;
                _directory = buffer;
            }

            UpdateComment();
        }

        private void _nameBox_TextChanged(object sender, EventArgs e)
        {
            // The name is validated in every mode. Only when creating a new workspace without its
            // own folder does the workspace name follow the project name.
            CheckFileNameError(_nameBox);
            CheckErrors();
            if (_workspaceAction.SelectedIndex == 0 && !_createWorkspaceDirectory.Checked)
            {
                _workspaceNameBox.Text = _nameBox.Text;
            }

            UpdateComment();
        }

        private void CheckFileNameError(ComboBox control)
        {
            // Each check sets one error and returns. Only CheckErrorCommon clears the error, after
            // also rejecting empty or whitespace text.
            if (IO.IsInvalidFileName(control.Text))
            {
                _errorProvider.SetError(control, IOErrorMessages.InvalidFileNameErrorMessage);
                return;
            }
            CheckErrorCommon(control);
        }

        private void CheckPathError(ComboBox control)
        {
            if (IO.IsInvalidPathCharsPresent(control.Text))
            {
                _errorProvider.SetError(control, IOErrorMessages.InvalidPathCharsErrorMessage);
                return;
            }
            if (IO.IsInvalidPath(control.Text))
            {
                _errorProvider.SetError(control, IOErrorMessages.InvalidPathErrorMessage);
                return;
            }
            CheckErrorCommon(control);
        }

        private void CheckDbPathError(ComboBox control)
        {
            // File.Exists is false for empty text, so an empty database path shows "not found"
            // rather than the empty-path message.
            if (!File.Exists(control.Text))
            {
                _errorProvider.SetError(control, LocalizationManagerExtension.GetLocalizedString(StudioCoreLocalizationDictionary.DataBaseFileNotFound));
                return;
            }
            CheckErrorCommon(control);
        }

        private void CheckErrorCommon(ComboBox control)
        {
            if (string.IsNullOrWhiteSpace(control.Text))
            {
                _errorProvider.SetError(control, LocalizationManagerExtension.GetLocalizedString(StudioCoreLocalizationDictionary.EmptyPath));
                return;
            }
            _errorProvider.SetError(control, null);
        }

        private void _directoryBox_TextChanged(object sender, EventArgs e)
        {
            CheckPathError(_directoryBox);
            CheckErrors();

            if ((!InvalidPath()))
                UpdateNameBox();

            UpdateComment();
        }

        private bool InvalidPath()
        {
            // && binds tighter than ||, so a database-path error blocks only when the default
            // database is not used. Directory and name errors always block.
            if (!string.IsNullOrEmpty(_errorProvider.GetError(_directoryBox)) ||
                !string.IsNullOrEmpty(_errorProvider.GetError(_nameBox)) ||
                (!string.IsNullOrEmpty(_errorProvider.GetError(_dbPathBox))) && (!(_isDefaultDb.Checked)))
            {
                return true;
            }

            try
            {
                // GetPath returns an empty string for a blank name, and Path.GetFullPath throws on
                // empty input, so a blank name lands in the catch and counts as invalid.
                string path = Path.GetFullPath(GetPath());
                if (!string.IsNullOrEmpty(path))
                {
                    return false;
                }
            }
            catch
            {
                return true;
            }
            return false;
        }

        private void CheckErrors()
        {
            // OK is enabled only when InvalidPath finds no recorded error and the target path
            // resolves.
            if (InvalidPath())
            {
                _buttons.ButtonOK.Enabled = false;
            }
            else
            {
                _buttons.ButtonOK.Enabled = true;
            }
        }

        private void _workspaceNameBox_TextChanged(object sender, EventArgs e)
        {
            UpdateComment();
        }

        private string GetPath()
        {
            string name = _nameBox.Text?.Trim();
            if (string.IsNullOrEmpty(name)) return string.Empty;

            // Only for a new workspace with its own folder is the workspace name inserted.
            // Example: directory /work, workspace Suite, name Alpha gives /work/Suite/Alpha.
            // Otherwise the result is /work/Alpha.
            if (_workspaceAction.SelectedIndex == 0 && _createWorkspaceDirectory.Checked)
                return PathCombiner.Combine(PathCombiner.Combine(_directoryBox.Text, _workspaceNameBox.Text), name);
            return PathCombiner.Combine(_directoryBox.Text, name);
        }

        private void UpdateComment()
        {
            // The preview is cleared rather than formatted with an unresolvable path, which would
            // make GetFullPath throw.
            if (_typesList.SelectedItem == null || InvalidPath())
            {
                _commentLabel.Text = string.Empty;
                return;
            }

            _commentLabel.Text = string.Format(_comment, _typesList.SelectedItem.Text, Path.GetFullPath(GetPath()));
        }

        private bool CreateProject()
        {
            string projectName = _nameBox.Text?.Trim();
            if (string.IsNullOrEmpty(projectName)) return false;

            var prjType = _typesList.SelectedItem as IPrjType;
            // The project file sits inside the project folder under the project's name, e.g.
            // /work/Alpha/Alpha.csp.
            string fullProjectPath = PathCombiner.Combine(GetPath(), projectName + ".csp");
            // A refusal in the overwrite check returns false, and callers then cancel the OK.
            if (!MessageBoxes.CheckFileOverride(this, fullProjectPath)) return false;
            var project = WorkspaceExtension.Workspace.AddNew(prjType, fullProjectPath, _isDefaultDb.Checked, _dbPathBox.Text);
            // Success is judged only by AddNew returning a project.
            return project != null;
        }

        private void _buttons_OK(object sender, CancelEventArgs e)
        {
            try
            {
                // Setting e.Cancel keeps the dialog open. Here it swallows the Enter that only
                // closed a combo box list.
                if (_ignoreOkButton)
                {
                    e.Cancel = true;
                    return;
                }

                if (_workspaceAction.SelectedIndex == 0)
                {
                    var workspace = WorkspaceExtension.Workspace;
                    // The open workspace must be closed before a new one is created. If it is
                    // still open afterwards, the OK is abandoned.
                    if (workspace.IsOpened) workspace.Close();
                    if (workspace.IsOpened)
                    {
                        e.Cancel = true;
                        return;
                    }

                    string workspaceName = _workspaceNameBox.Text?.Trim() ?? string.Empty;
                    string directoryName = _directoryBox.Text?.Trim() ?? string.Empty;
                    if (_createWorkspaceDirectory.Checked)
                        directoryName = PathCombiner.Combine(directoryName, workspaceName);
                    if (_typesList.SelectedItem == WorkspaceExtension.Workspace.ItemType)
                    {
                        // For the workspace type, the .csw file goes into a subfolder named after
                        // the workspace under directoryName.
                        string fullWorkspacePath = PathCombiner.Combine(
                            PathCombiner.Combine(directoryName, workspaceName), workspaceName + ".csw");
                        if (!MessageBoxes.CheckFileOverride(this, fullWorkspacePath))
                        {
                            e.Cancel = true;
                            return;
                        }
                        workspace.Create();
                        workspace.SaveAs(fullWorkspacePath);
                        RecentProjectCommand.AddToHistory(workspace.Path);
                    }
                    else
                    {
                        string fullWorkspacePath =
                            PathCombiner.Combine(GetPath(), workspaceName + ".csw");
                        // The project is created first and the workspace file is then saved beside
                        // it in the project folder. If the length check or project creation fails,
                        // the workspace is closed and the dialog stays open.
                        if (Workspace.CheckPathLength(fullWorkspacePath) && CreateProject())
                        {
                            workspace.Create();
                            workspace.SaveAs(fullWorkspacePath);
                            RecentProjectCommand.AddToHistory(workspace.Path);
                        }
                        else
                        {
                            workspace.Close();
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                else if (!CreateProject())
                {
                    e.Cancel = true;
                    return;
                }

                // History is written only after creation succeeded. The type name is stored as its
                // Name, which the constructor looks up again.
                History.Add(base.Name + _typesList.Name, _typesList.SelectedItem.Name, _historySize);
                History.Add(base.Name + _isDefaultDb.Name, _isDefaultDb.Checked.ToString(), 1);

                if (_nameBox.Text != _defaultName)
                    History.Add(base.Name + _nameBox.Name, _nameBox.Text, _historySize);

                if (_directoryBox.Text != _workspaceDirectory)
                    History.Add(base.Name + _directoryBox.Name, _directoryBox.Text, _historySize);

                // The workspace name and database path are recorded only when the user could edit
                // them.
                if (_workspaceNameBox.Enabled)
                    History.Add(base.Name + _workspaceNameBox.Name, _workspaceNameBox.Text, _historySize);

                if (_dbPathBox.Enabled)
                    History.Add(base.Name + _dbPathBox.Name, _dbPathBox.Text, _historySize);
            }
            catch (PathTooLongException ex)
            {
                // A path that is too long discards the workspace without saving but keeps the
                // dialog open for correction. Any other error discards it and closes the form.
                ShowErrorMessage(this, ex.Message);
                WorkspaceExtension.Workspace.CloseNoSave();
                e.Cancel = true;
            }
            catch (Exception ex)
            {
                ShowErrorMessage(this, ex.Message);
                WorkspaceExtension.Workspace.CloseNoSave();
                Close();
            }
        }

        private void ShowErrorMessage(Control control, string msg)
        {
            MessageBox.Show(control, msg,
                LocalizationManagerExtension.GetLocalizedString(StudioCoreLocalizationDictionary.TheFollowingErrorOccurred),
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void _workspaceNameBox_KeyPress(object sender, KeyPressEventArgs e)             //ввод только валидных символов
        {
            // Backspace and the keys accepted by IO.IsCorrectCommands pass. Only characters
            // invalid in a file name are swallowed, with a popup.
            if (e.KeyChar == (char)Keys.Back) return;

            if (IO.IsCorrectCommands(e.KeyChar)) return;

            if (IO.IsInvalidFileNameChar(e.KeyChar))
            {
                ShowErrorToolTip(_workspaceNameBox);
                e.Handled = true;
            }
        }

        private static void ShowErrorToolTip(Control control)
        {
            // The popup is anchored just below the control's horizontal centre. A 200x21 control
            // gives the client point (100, 23).
            var entryPoint = control.PointToScreen(new Point(control.Width >> 1, control.Height + 2));
            Help.ShowPopup(control, IOErrorMessages.InvalidFileNameErrorMessage, entryPoint);
        }

        #region Start project creation

        //По даблклику в бегунке запускается создание проекта
        private void _typesList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Uses the same path as clicking OK. PerformClick does nothing while the button is
            // disabled, so invalid input still cannot be confirmed.
            ForceOk();
        }

        // ProjectForm::OnKeyDown не реагирует на кнопки Enter, Esc в Listview, т.к. перехватывает их раньше.
        // Поэтому по нажатию на Enter подымаем возможность запуска создания проекта.
        private void _typesList_ListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ForceOk();
            }
        }

        //По нажатию на Enter при выборе директории в CBox при раскрытом списке происходит закрытие списка.
        //OnKeyDown поймает только 2-ой фокус Enter,закрывающий CBox. Но не первый, когда CBox еще раскрыт.
        //В этом обработчике используется PreviewKeyDown, т.к. OnKeyDown вызывается только после handledEventArgs.
        //- это самый последний обработчик нажатия клавиши Enter при переходе по ячейкам.
        //Т.к. OnKeyDown следующий, он не успеет сбросить флаг.
        //Генерация проекта должна подыматься с первого нажатия Enter при закрытии списка.
        private void IgnoreProjectCreationIfComboboxIsOpen(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                var cb = sender as ComboBox;
                // The flag is set only while the list is dropped down, so a normal Enter still
                // confirms the dialog.
                if (cb != null && cb.DroppedDown)
                {
                    _ignoreOkButton = true;
                }
            }
        }

        private void _nameBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            IgnoreProjectCreationIfComboboxIsOpen(sender, e);
        }

        private void _directoryBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            IgnoreProjectCreationIfComboboxIsOpen(sender, e);
        }

        //В CBox нажатие Enter происходит 3 раза. 1-ый при закрытом CBox - должен подымать создание проекта,
        //2-ой УЖЕ при закрытом CBox - просто переходим на следующую ячейку,
        //3-ий, когда CBox только закроется - не должен подымать создание проекта.
        private void ResetCbPreviewCalledOnceFlag()
        {
            // Any KeyDown reaching the box clears the flag, so only the Enter that closed the list
            // is ignored.
            _ignoreOkButton = false;
        }

        private void _nameBox_KeyDown(object sender, KeyEventArgs e)
        {
            ResetCbPreviewCalledOnceFlag();
        }

        private void _directoryBox_KeyDown(object sender, KeyEventArgs e)
        {
            ResetCbPreviewCalledOnceFlag();
        }

        private void _dbPathBox_KeyDown(object sender, KeyEventArgs e)
        {
            ResetCbPreviewCalledOnceFlag();
        }

        private void ForceOk()
        {
            _buttons.ButtonOK.PerformClick();
        }

        #endregion

        #region Database related events
        private void _isDefaultDb_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDbPathErrorState();
        }

        private void UpdateDbPathErrorState()
        {
            // With the default database, the custom path is disabled and its error cleared, so
            // InvalidPath ignores it. Otherwise the path must name an existing file.
            if (_isDefaultDb.Checked)
            {
                _browseDbPath.Enabled = false;
                _dbPathBox.Enabled = false;
                _dbPathLabel.Enabled = false;
                _errorProvider.SetError(_dbPathBox, null);
            }
            else
            {
                _browseDbPath.Enabled = true;
                _dbPathBox.Enabled = true;
                _dbPathLabel.Enabled = true;
                CheckDbPathError(_dbPathBox);
            }
            CheckErrors();
            UpdateComment();
        }

        private void _browseDbPath_Click(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog()
            {
                Filter = DbFileExtension.GetActiveDb()
            };

            if (openFileDialog.ShowDialog(this) != DialogResult.OK) { return; }
            // Setting Text raises _dbPathBox_TextChanged, which validates the chosen file and
            // refreshes OK and the preview.
            if (!File.Exists(openFileDialog.FileName)) { return; }

            _dbPathBox.Text = openFileDialog.FileName;
        }

        private void _dbPathBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            IgnoreProjectCreationIfComboboxIsOpen(sender, e);
        }

        private void _dbPathBox_TextChanged(object sender, EventArgs e)
        {
            // Validated on every edit. InvalidPath still ignores the result while the default
            // database is checked.
            CheckDbPathError(_dbPathBox);
            CheckErrors();
            UpdateComment();
        }

        #endregion

        #endregion
    }
}
