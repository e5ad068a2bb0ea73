using System.Drawing;
using System.Windows.Forms;
using Prisarix.Studio.Core.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Studio.Solution
{
    partial class NewProjectForm
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _layout;
        private Panel _typesPanel;
        private Splitter _bottomSplitter;
        private TextBox _typeDescriptionBox;
        private Label _nameLabel;
        private Label _directoryLabel;
        private ComboBox _nameBox;
        private ComboBox _directoryBox;
        private Label _workspaceLabel;
        private Label _workspaceNameLabel;
        private ComboBox _workspaceNameBox;
        private CheckBox _createWorkspaceDirectory;
        private ComboBox _workspaceAction;
        private Label _commentLabel;
        private Prisarix.Studio.Forms.ListControl _typesList;
        private Prisarix.Studio.Forms.Buttons _buttons;
        private ErrorProvider _errorProvider;
        private Button _browse;
        private ComboBox _dbPathBox;
        private Button _browseDbPath;
        private CheckBox _isDefaultDb;
        private Label _dbPathLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._layout = new TableLayoutPanel();
            this._workspaceNameBox = new ComboBox();
            this._typesPanel = new Panel();
            this._typesList = new Prisarix.Studio.Forms.ListControl();
            this._bottomSplitter = new Splitter();
            this._typeDescriptionBox = new TextBox();
            this._nameLabel = new Label();
            this._directoryLabel = new Label();
            this._nameBox = new ComboBox();
            this._directoryBox = new ComboBox();
            this._workspaceLabel = new Label();
            this._browse = new Button();
            this._workspaceNameLabel = new Label();
            this._createWorkspaceDirectory = new CheckBox();
            this._workspaceAction = new ComboBox();
            this._commentLabel = new Label();
            this._dbPathBox = new ComboBox();
            this._browseDbPath = new Button();
            this._isDefaultDb = new CheckBox();
            this._dbPathLabel = new Label();
            this._buttons = new Prisarix.Studio.Forms.Buttons();
            this._errorProvider = new ErrorProvider(this.components);
            this._layout.SuspendLayout();
            this._typesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _layout
            // 
            this._layout.ColumnCount = 5;
            this._layout.ColumnStyles.Add(new ColumnStyle());
            this._layout.ColumnStyles.Add(new ColumnStyle());
            this._layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._layout.ColumnStyles.Add(new ColumnStyle());
            this._layout.ColumnStyles.Add(new ColumnStyle());
            this._layout.Controls.Add(this._workspaceNameBox, 1, 4);
            this._layout.Controls.Add(this._typesPanel, 0, 0);
            this._layout.Controls.Add(this._nameLabel, 0, 1);
            this._layout.Controls.Add(this._directoryLabel, 0, 2);
            this._layout.Controls.Add(this._nameBox, 1, 1);
            this._layout.Controls.Add(this._directoryBox, 1, 2);
            this._layout.Controls.Add(this._workspaceLabel, 0, 3);
            this._layout.Controls.Add(this._browse, 4, 2);
            this._layout.Controls.Add(this._workspaceNameLabel, 0, 4);
            this._layout.Controls.Add(this._createWorkspaceDirectory, 3, 3);
            this._layout.Controls.Add(this._workspaceAction, 1, 3);
            this._layout.Controls.Add(this._commentLabel, 0, 8);
            this._layout.Controls.Add(this._dbPathBox, 1, 7);
            this._layout.Controls.Add(this._browseDbPath, 4, 7);
            this._layout.Controls.Add(this._isDefaultDb, 1, 6);
            this._layout.Controls.Add(this._dbPathLabel, 0, 7);
            this._layout.Dock = DockStyle.Fill;
            this._layout.Location = new Point(0, 0);
            this._layout.Name = "_layout";
            this._layout.RowCount = 8;
            this._layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this._layout.RowStyles.Add(new RowStyle());
            this._layout.RowStyles.Add(new RowStyle());
            this._layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 0F));
            this._layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 0F));
            this._layout.RowStyles.Add(new RowStyle());
            this._layout.RowStyles.Add(new RowStyle());
            this._layout.RowStyles.Add(new RowStyle());
            this._layout.RowStyles.Add(new RowStyle());
            this._layout.Size = new Size(632, 376);
            this._layout.TabIndex = 1;
            // 
            // _workspaceNameBox
            // 
            this._workspaceNameBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this._workspaceNameBox.AutoCompleteSource = AutoCompleteSource.ListItems;
            this._layout.SetColumnSpan(this._workspaceNameBox, 3);
            this._workspaceNameBox.Dock = DockStyle.Fill;
            this._workspaceNameBox.FlatStyle = FlatStyle.System;
            this._workspaceNameBox.FormattingEnabled = true;
            this._workspaceNameBox.Location = new Point(105, 310);
            this._workspaceNameBox.Name = "_workspaceNameBox";
            this._workspaceNameBox.Size = new Size(443, 21);
            this._workspaceNameBox.TabIndex = 8;
            this._workspaceNameBox.Visible = false;
            // 
            // _typesPanel
            // 
            this._layout.SetColumnSpan(this._typesPanel, 5);
            this._typesPanel.Controls.Add(this._typesList);
            this._typesPanel.Controls.Add(this._bottomSplitter);
            this._typesPanel.Controls.Add(this._typeDescriptionBox);
            this._typesPanel.Dock = DockStyle.Fill;
            this._typesPanel.Location = new Point(3, 3);
            this._typesPanel.MinimumSize = new Size(300, 120);
            this._typesPanel.Name = "_typesPanel";
            this._typesPanel.Size = new Size(626, 247);
            this._typesPanel.TabIndex = 0;
            // 
            // _typesList
            // 
            this._typesList.Dock = DockStyle.Fill;
            this._typesList.Filter = null;
            this._typesList.ListView.Dock = DockStyle.Fill;
            this._typesList.ListView.HideSelection = false;
            this._typesList.ListView.Location = new Point(0, 0);
            this._typesList.ListView.MultiSelect = false;
            this._typesList.ListView.Name = "_listView";
            this._typesList.ListView.ShowGroups = false;
            this._typesList.ListView.ShowItemToolTips = true;
            this._typesList.ListView.Size = new Size(626, 224);
            this._typesList.ListView.TabIndex = 1;
            this._typesList.ListView.UseCompatibleStateImageBehavior = false;
            this._typesList.ListView.KeyDown += new KeyEventHandler(this._typesList_ListView_KeyDown);
            this._typesList.ListView.MouseDoubleClick += new MouseEventHandler(this._typesList_MouseDoubleClick);
            this._typesList.Location = new Point(0, 0);
            this._typesList.Name = "_typesList";
            this._typesList.ShowGroups = false;
            this._typesList.ShowImages = true;
            this._typesList.Size = new Size(626, 224);
            this._typesList.Sorting = SortOrder.None;
            this._typesList.TabIndex = 2;
            // 
            // _bottomSplitter
            // 
            this._bottomSplitter.Dock = DockStyle.Bottom;
            this._bottomSplitter.Location = new Point(0, 224);
            this._bottomSplitter.MinExtra = 100;
            this._bottomSplitter.MinSize = 20;
            this._bottomSplitter.Name = "_bottomSplitter";
            this._bottomSplitter.Size = new Size(626, 3);
            this._bottomSplitter.TabIndex = 7;
            this._bottomSplitter.TabStop = false;
            // 
            // _typeDescriptionBox
            // 
            this._typeDescriptionBox.Dock = DockStyle.Bottom;
            this._typeDescriptionBox.Location = new Point(0, 227);
            this._typeDescriptionBox.Multiline = true;
            this._typeDescriptionBox.Name = "_typeDescriptionBox";
            this._typeDescriptionBox.ReadOnly = true;
            this._typeDescriptionBox.Size = new Size(626, 20);
            this._typeDescriptionBox.TabIndex = 0;
            this._typeDescriptionBox.TabStop = false;
            // 
            // _nameLabel
            // 
            this._nameLabel.AutoSize = true;
            this._nameLabel.Dock = DockStyle.Fill;
            this._nameLabel.Location = new Point(3, 253);
            this._nameLabel.Name = "_nameLabel";
            this._nameLabel.Size = new Size(96, 27);
            this._nameLabel.TabIndex = 1;
            this._nameLabel.Text = LocalizationManagerExtension.GetLocalizedString(StudioCoreLocalizationDictionary.ProjectName);
            this._nameLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _directoryLabel
            // 
            this._directoryLabel.AutoSize = true;
            this._directoryLabel.Dock = DockStyle.Fill;
            this._directoryLabel.Location = new Point(3, 280);
            this._directoryLabel.Name = "_directoryLabel";
            this._directoryLabel.Size = new Size(96, 27);
            this._directoryLabel.TabIndex = 2;
            this._directoryLabel.Text = LocalizationManagerExtension.GetLocalizedString(StudioCoreLocalizationDictionary.ProjectLocation);
            this._directoryLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _nameBox
            // 
            this._nameBox.AutoCompleteSource = AutoCompleteSource.ListItems;
            this._layout.SetColumnSpan(this._nameBox, 3);
            this._nameBox.Dock = DockStyle.Fill;
            this._nameBox.FlatStyle = FlatStyle.System;
            this._nameBox.Location = new Point(105, 256);
            this._nameBox.Name = "_nameBox";
            this._nameBox.Size = new Size(443, 21);
            this._nameBox.TabIndex = 3;
            this._nameBox.KeyDown += new KeyEventHandler(this._nameBox_KeyDown);
            this._nameBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this._nameBox_PreviewKeyDown);
            // 
            // _directoryBox
            // 
            this._directoryBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            this._directoryBox.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
            this._layout.SetColumnSpan(this._directoryBox, 3);
            this._directoryBox.Dock = DockStyle.Fill;
            this._directoryBox.FlatStyle = FlatStyle.System;
            this._directoryBox.Location = new Point(105, 283);
            this._directoryBox.Name = "_directoryBox";
            this._directoryBox.Size = new Size(443, 21);
            this._directoryBox.TabIndex = 4;
            this._directoryBox.KeyDown += new KeyEventHandler(this._directoryBox_KeyDown);
            this._directoryBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this._directoryBox_PreviewKeyDown);
            // 
            // _workspaceLabel
            // 
            this._workspaceLabel.AutoSize = true;
            this._workspaceLabel.Dock = DockStyle.Fill;
            this._workspaceLabel.Location = new Point(3, 307);
            this._workspaceLabel.Name = "_workspaceLabel";
            this._workspaceLabel.Size = new Size(96, 1);
            this._workspaceLabel.TabIndex = 6;
            this._workspaceLabel.Text = LocalizationManagerExtension.GetLocalizedString(StudioCoreLocalizationDictionary.Workspace);
            this._workspaceLabel.TextAlign = ContentAlignment.MiddleLeft;
            this._workspaceLabel.Visible = false;
            // 
            // _browse
            // 
            this._browse.FlatStyle = FlatStyle.System;
            this._browse.Location = new Point(554, 282);
            this._browse.Margin = new Padding(3, 2, 3, 0);
            this._browse.Name = "_browse";
            this._browse.Size = new Size(75, 23);
            this._browse.TabIndex = 5;
            this._browse.Text = LocalizationManagerExtension.GetLocalizedString(StudioCoreLocalizationDictionary.Browse);
            this._browse.UseVisualStyleBackColor = true;
            this._browse.Click += new System.EventHandler(this._browse_Click);
            // 
            // _workspaceNameLabel
            // 
            this._workspaceNameLabel.AutoSize = true;
            this._workspaceNameLabel.Dock = DockStyle.Left;
            this._workspaceNameLabel.Location = new Point(3, 307);
            this._workspaceNameLabel.Name = "_workspaceNameLabel";
            this._workspaceNameLabel.Size = new Size(60, 1);
            this._workspaceNameLabel.TabIndex = 7;
            this._workspaceNameLabel.Text = LocalizationManagerExtension.GetLocalizedString(StudioCoreLocalizationDictionary.ProjectName);
            this._workspaceNameLabel.TextAlign = ContentAlignment.MiddleLeft;
            this._workspaceNameLabel.Visible = false;
            // 
            // _createWorkspaceDirectory
            // 
            this._createWorkspaceDirectory.AutoSize = true;
            this._createWorkspaceDirectory.Dock = DockStyle.Fill;
            this._createWorkspaceDirectory.FlatStyle = FlatStyle.System;
            this._createWorkspaceDirectory.Location = new Point(336, 310);
            this._createWorkspaceDirectory.Margin = new Padding(3, 3, 0, 3);
            this._createWorkspaceDirectory.Name = "_createWorkspaceDirectory";
            this._createWorkspaceDirectory.Size = new Size(215, 1);
            this._createWorkspaceDirectory.TabIndex = 7;
            this._createWorkspaceDirectory.Text = LocalizationManagerExtension.GetLocalizedString(StudioCoreLocalizationDictionary.CreateWorkspaceDirectory);
            this._createWorkspaceDirectory.UseVisualStyleBackColor = true;
            this._createWorkspaceDirectory.Visible = false;
            // 
            // _workspaceAction
            // 
            this._layout.SetColumnSpan(this._workspaceAction, 2);
            this._workspaceAction.Dock = DockStyle.Fill;
            this._workspaceAction.DropDownStyle = ComboBoxStyle.DropDownList;
            this._workspaceAction.Enabled = false;
            this._workspaceAction.FlatStyle = FlatStyle.System;
            this._workspaceAction.Items.AddRange(new object[] {
                LocalizationManagerExtension.GetLocalizedString(StudioCoreLocalizationDictionary.CreateNewWorkspace),
                LocalizationManagerExtension.GetLocalizedString(StudioCoreLocalizationDictionary.AddToWorkspace)});
            this._workspaceAction.Location = new Point(105, 310);
            this._workspaceAction.Name = "_workspaceAction";
            this._workspaceAction.Size = new Size(225, 21);
            this._workspaceAction.TabIndex = 6;
            this._workspaceAction.Visible = false;
            // 
            // _commentLabel
            // 
            this._commentLabel.AutoSize = true;
            this._layout.SetColumnSpan(this._commentLabel, 5);
            this._commentLabel.Dock = DockStyle.Fill;
            this._commentLabel.Location = new Point(3, 360);
            this._commentLabel.Margin = new Padding(3, 3, 1, 3);
            this._commentLabel.Name = "_commentLabel";
            this._commentLabel.Size = new Size(628, 13);
            this._commentLabel.TabIndex = 11;
            // 
            // _dbPathBox
            // 
            this._layout.SetColumnSpan(this._dbPathBox, 3);
            this._dbPathBox.Dock = DockStyle.Fill;
            this._dbPathBox.FormattingEnabled = true;
            this._dbPathBox.Location = new Point(105, 333);
            this._dbPathBox.Name = "_dbPathBox";
            this._dbPathBox.Size = new Size(443, 21);
            this._dbPathBox.TabIndex = 14;
            this._dbPathBox.KeyDown += new KeyEventHandler(this._dbPathBox_KeyDown);
            this._dbPathBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this._dbPathBox_PreviewKeyDown);
            // 
            // _browseDbPath
            // 
            this._browseDbPath.Location = new Point(554, 332);
            this._browseDbPath.Margin = new Padding(3, 2, 3, 0);
            this._browseDbPath.Name = "_browseDbPath";
            this._browseDbPath.Size = new Size(75, 23);
            this._browseDbPath.TabIndex = 15;
            this._browseDbPath.Text = LocalizationManagerExtension.GetLocalizedString(StudioCoreLocalizationDictionary.Browse);
            this._browseDbPath.UseVisualStyleBackColor = true;
            this._browseDbPath.Click += new System.EventHandler(this._browseDbPath_Click);
            // 
            // _isDefaultDb
            // 
            this._isDefaultDb.AutoSize = true;
            this._isDefaultDb.Checked = true;
            this._isDefaultDb.CheckState = CheckState.Checked;
            this._layout.SetColumnSpan(this._isDefaultDb, 3);
            this._isDefaultDb.Dock = DockStyle.Fill;
            this._isDefaultDb.Location = new Point(105, 310);
            this._isDefaultDb.Margin = new Padding(3, 3, 0, 3);
            this._isDefaultDb.Name = "_isDefaultDb";
            this._isDefaultDb.Size = new Size(446, 17);
            this._isDefaultDb.TabIndex = 16;
            this._isDefaultDb.Text = LocalizationManagerExtension.GetLocalizedString(StudioCoreLocalizationDictionary.UseDefaultDataBase);
            this._isDefaultDb.UseVisualStyleBackColor = true;
            this._isDefaultDb.CheckedChanged += new System.EventHandler(this._isDefaultDb_CheckedChanged);
            // 
            // _dbPathLabel
            // 
            this._dbPathLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._dbPathLabel.AutoSize = true;
            this._dbPathLabel.Location = new Point(3, 330);
            this._dbPathLabel.Name = "_dbPathLabel";
            this._dbPathLabel.Size = new Size(96, 27);
            this._dbPathLabel.TabIndex = 17;
            this._dbPathLabel.Text = LocalizationManagerExtension.GetLocalizedString(StudioCoreLocalizationDictionary.DataBasePath);
            this._dbPathLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _buttons
            // 
            this._buttons.AskSaveOnFormClose = false;
            this._buttons.ButtonsFlags = Prisarix.Studio.Forms.ButtonsFlags.OK | Prisarix.Studio.Forms.ButtonsFlags.Cancel;
            this._buttons.Dock = DockStyle.Bottom;
            this._buttons.Location = new Point(0, 376);
            this._buttons.Name = "_buttons";
            this._buttons.Size = new Size(632, 27);
            this._buttons.TabIndex = 8;
            this._buttons.OK += new System.ComponentModel.CancelEventHandler(this._buttons_OK);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // NewProjectForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(632, 403);
            this.Controls.Add(this._layout);
            this.Controls.Add(this._buttons);
            this.MinimumSize = new Size(600, 380);
            this.Name = "NewProjectForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = LocalizationManagerExtension.GetLocalizedString(StudioCoreLocalizationDictionary.NewProject);
            this._layout.ResumeLayout(false);
            this._layout.PerformLayout();
            this._typesPanel.ResumeLayout(false);
            this._typesPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
