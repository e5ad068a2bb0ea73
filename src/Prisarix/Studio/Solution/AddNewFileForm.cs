/*
 * Dialog that lets the user pick a document type and a file name, then creates that document
 * inside a project. The constructor fills the type list and restores the last used type and names
 * from History. SetProjectItem must then supply the project, after which choosing a type proposes
 * a default name. Every edit of the name re-runs validation through the ErrorProvider, which
 * decides whether OK is enabled. The OK handler builds the target path, rejects duplicates in the
 * project or on disk, saves the document, adds it to the project and records both choices in
 * History.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Prisarix.Common.Extensions;
using Prisarix.Kit.Localization;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.IO;
using ListControl=Prisarix.Studio.Forms.ListControl;
using ListView=Prisarix.Studio.Forms.ListView;

namespace Prisarix.Studio.Solution
{
  public class AddNewFileForm : Form
  {
    /// <summary>
    /// Number of entries kept per History key when a successful creation records the type and the
    /// file name.
    /// </summary>
    private const int HistorySize = 8;
    private IProject _project;
    private string _prjDirectory;
    private string _directory;
    /// <summary>
    /// Last name this form proposed; UpdateNameBox compares it with the box text to tell whether
    /// the user has typed a name of their own.
    /// </summary>
    private string _defaultName;
    private readonly IMessageBox _messageBox;

    private IContainer components;
    private Buttons _buttons;
    private Label _nameLabel;
    private ListControl _typesList;
    private ComboBox _nameBox;
    private Splitter _bottomSplitter;
    private TableLayoutPanel _layout;
    private Panel _typesPanel;
    private TextBox _typeDescriptionBox;
    private ErrorProvider _errorProvider;

    public AddNewFileForm()
    {
      _defaultName = string.Empty;
      _messageBox = CwPlatform.ResolveNotNull<IMessageBox>();
      InitializeComponent();
      // History keys join the form name with a control name, for example "AddNewFileForm" plus
      // "_nameBox". The form name is only set inside InitializeComponent, so loading must come
      // after it.
      _nameBox.Items.AddRange(History.Load(Name + _nameBox.Name));

      _typesList.Filter = FilterUserItems;
      _typesList.Items = SortedDocumentsTypes();
      IItem initialItem = null;
      // The first stored type name selects the starting item; with no history the selection stays
      // null.
      string[] namesHistory = History.Load(Name + _typesList.Name);
      if (namesHistory.Length > 0)
        initialItem = WorkspaceExtension.DocumentTypes.Children[namesHistory[0]];
      _typesList.SelectedItem = initialItem;
      var lv = new ListView(_typesList);
      lv.Initialize();
    }

    /// <summary>
    /// Builds the type list from the types that can be created by the UI, moving the creating
    /// category to the front and the common category to the second slot. Items of those categories
    /// are inserted rather than appended, so later ones land before earlier ones. Example with A
    /// (other), B (creating) and C (common) arriving in that order: [A], then [B, A], then [B, C,
    /// A].
    /// </summary>
    private DocTypeList SortedDocumentsTypes()
    {
      var sortedDocTypes = new DocTypeList(new ItemComposite());
      var documentTypes = WorkspaceExtension.DocumentTypes.Children.OfType<DocType>().Where(docType => docType.IsCanBeCreatedByUI);
      foreach (DocType item in documentTypes)
      {
        if (item.Category == KitLocalizationDictionary.CategoryCreating.GetLocalizedString())
        {
          if (sortedDocTypes.Count > 0) sortedDocTypes.Insert(0, item);
          else sortedDocTypes.Add(item);
        }
        else if (item.Category == StudioCoreLocalizationDictionary.Common.GetLocalizedString())
        {
          if (sortedDocTypes.Count > 1) sortedDocTypes.Insert(1, item);
          else sortedDocTypes.Add(item);
        }
        else sortedDocTypes.Add(item);
      }
      return sortedDocTypes;
    }

    private bool FilterUserItems(IItem item)
    {
      var type = item as ItemType;
      return type.User && type.IsVisible;
    }

    /// <summary>
    /// Takes the item as the project and its folder as the base for all target paths; until this
    /// call UpdateNameBox does nothing.
    /// </summary>
    public void SetProjectItem(IItem item)
    {
      _project = item as IProject;
      _prjDirectory = Path.GetDirectoryName(_project.Path);
      UpdateNameBox();
    }

    #region Work With File Name

    private void _typesList_SelectedItemChanged(object sender, EventArgs e)
    {
      // The type's default folder is relative to the project folder; null or empty means the
      // project folder itself.
      _directory = ((IDocumentType)_typesList.SelectedItem).DefaultFolder;
      UpdateNameBox();
    }

    private void UpdateNameBox()
    {
      if (_prjDirectory == null) return;

      // The name is replaced only while the box still holds the previous proposal, so switching
      // types does not overwrite a name the user typed. At start both are empty, so the first
      // selection fills the box.
      if (_defaultName == _nameBox.Text && _typesList.SelectedItem != null)
        _nameBox.Text = _defaultName = GetDefaultName();
    }

    private string GetDefaultName()
    {
      var targetDirectory = string.IsNullOrEmpty(_directory)
        ? _prjDirectory
        : PathCombiner.Combine(_prjDirectory, _directory);
      // Characters not allowed in Windows file names become underscores, so a type shown as "C/C++
      // Source" yields "C_C++ Source".
      var name = Regex.Replace(_typesList.SelectedItem.Text, @"[\\/:*?""<>|]", "_");
      // The paths and display texts of the project's current documents go to GetNewFileName
      // together with the type's first extension.
      var assignedNames = ((IProject)_project).Documents.Cast<IDocument>().Select(doc => doc.Path).ToList();
      var takenNames = ((IProject)_project).Documents.Cast<IDocument>().Select(doc => doc.Text).ToList();
      return IO.GetNewFileName(targetDirectory, name,
        ((IItemType)_typesList.SelectedItem).FileExt[0], assignedNames, takenNames);
    }

    private void _nameBox_TextChanged(object sender, EventArgs e)
    {
      CheckFileNameError(_nameBox);
      CheckErrors();
    }

    
    /// <summary>
    /// The invalid-name check runs first and stops there; only a name that passes both it and the
    /// blank check clears the error.
    /// </summary>
    private void CheckFileNameError(ComboBox control)
    {
      if (IO.IsInvalidFileName(control.Text))
      {
        _errorProvider.SetError(control, IOErrorMessages.InvalidFileNameErrorMessage);
        return;
      }
      CheckErrorCommon(control);
    }

    private void CheckErrorCommon(ComboBox control)
    {
      if (string.IsNullOrWhiteSpace(control.Text))
      {
        _errorProvider.SetError(control,
                                StudioCoreLocalizationDictionary.EmptyFileNameError.GetLocalizedString());
        return;
      }
      _errorProvider.SetError(control, null);
    }

    private void CheckErrors()
    {
      _buttons.ButtonOK.Enabled = !InvalidPath();
    }

    /// <summary>
    /// True when the name box already carries an error, or when Path.GetFullPath throws for its
    /// text, in which case the invalid-name error is also set so the box shows it.
    /// </summary>
    private bool InvalidPath()
    {
      if (!string.IsNullOrEmpty(_errorProvider.GetError(_nameBox)))
        return true;

      try
      {
        string path = Path.GetFullPath(_nameBox.Text);
        if (string.IsNullOrEmpty(path))
          return false;
      }
      catch
      {
        _errorProvider.SetError(_nameBox, IOErrorMessages.InvalidFileNameErrorMessage);
        return true;
      }
      return false;
    }
    #endregion

    #region Create Document (buttons event)

    /// <summary>
    /// Setting e.Cancel reports failure; the double-click and Enter handlers close the form only
    /// when it stays false. The exceptions thrown for a missing name or type reach the user through
    /// the catch blocks below.
    /// </summary>
    private void _buttons_OK(object sender, CancelEventArgs e)
    {
      try
      {
        if (string.IsNullOrEmpty(_nameBox.Text))
          throw new Exception(StudioCoreLocalizationDictionary.InputFileName.GetLocalizedString());
        var docType = _typesList.SelectedItem as IDocumentType;
        if (docType == null)
          throw new Exception(StudioCoreLocalizationDictionary.SelectFileType.GetLocalizedString());
        var document = docType.Create() as IDocument;
        if (document == null)
          return;
        document.Text = _nameBox.Text;
        document.Create();
        // A document whose Create left no Object cancels the action without a message.
        if (document.Object == null)
        {
          e.Cancel = true;
          return;
        }
        var directory = _prjDirectory;
        if (!string.IsNullOrEmpty(_directory))
          directory = PathCombiner.Combine(directory, _directory);
        // Project folder, type default folder and name plus the first extension are joined, so
        // name "Report" with extension "txt" and default folder "Docs" gives Report.txt inside
        // Docs under the project folder.
        var fileName = $"{_nameBox.Text}.{docType.FileExt[0]}";
        string path = PathCombiner.Combine(directory, fileName);
        // Both sides are lower-cased, so a name that differs only in letter case counts as a
        // duplicate, here in the project and below on disk.
        if (((IProject)_project).Documents.Cast<IDocument>().Any(doc => doc.Path.ToLower() == path.ToLower()))
        {
          _messageBox.Show(StudioCoreLocalizationDictionary.UniqueFileName.GetLocalizedString(), 
            StudioCoreLocalizationDictionary.CannotCreateFile.GetLocalizedString());
          e.Cancel = true;
          return;
        }
        // Directory.GetFiles returns paths starting with the directory it is given, the same
        // prefix used to build path, so full paths can be compared directly.
        if (Directory.Exists(directory) && Directory.GetFiles(directory).Any(file => file.ToLower() == path.ToLower()))
        {
          _messageBox.Show(StudioCoreLocalizationDictionary.UniqueFileNameOnDisk.GetLocalizedString(),
            StudioCoreLocalizationDictionary.CannotCreateFile.GetLocalizedString());
          e.Cancel = true;
          return;
        }

        // If SaveAs throws, the document is not added to the project and History is not updated.
        document.SaveAs(path);
        _project.Children.Add(document);
        document.OpenView();
        _project.Save();
        History.Add(Name + _typesList.Name, _typesList.SelectedItem.Name, HistorySize);
        History.Add(Name + _nameBox.Name, _nameBox.Text, HistorySize);
      }
      catch (PathTooLongException ext)
      {
        ShowErrorMessage(this, ext.Message);
        e.Cancel = true;
      }
      catch (Exception ex)
      {
        ShowErrorMessage(this, ex.Message);
        e.Cancel = true;
      }
    }
    
    private void ShowErrorMessage(Control control, string msg)
    {
      MessageBox.Show(control, msg,
        StudioCoreLocalizationDictionary.ErrorCaption.GetLocalizedString(), MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    #endregion

    #region UI event

    /// <summary>
    /// Double-clicking a type acts like pressing OK and closes the dialog with OK when creation
    /// succeeded.
    /// </summary>
    private void _typesList_ListView_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      var args = new CancelEventArgs();
      _buttons_OK(sender, args);
      if (!args.Cancel)
      {
        DialogResult = System.Windows.Forms.DialogResult.OK;
        Close();
      }
    }

    private void _typesList_ListView_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Enter)
      {
        var args = new CancelEventArgs();
        _buttons_OK(sender, args);
        if (!args.Cancel)
        {
          DialogResult = System.Windows.Forms.DialogResult.OK;
          Close();
        }
      }
    }

    /// <summary>
    /// Enter in the name box only moves focus to OK, so a second Enter presses it.
    /// </summary>
    private void _nameBox_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Enter)
        _buttons.ButtonOK.Focus();
    }
    #endregion

    #region Designer

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out a three-column table with the type list, splitter and read-only description stacked
    /// in a panel across the first row, the name label and box in the second, and OK and Cancel
    /// docked below. The list's Filter is set to null here and replaced by FilterUserItems in the
    /// constructor.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      _buttons = new Buttons();
      _nameLabel = new Label();
      _typesList = new ListControl();
      _nameBox = new ComboBox();
      _bottomSplitter = new Splitter();
      _layout = new TableLayoutPanel();
      _typesPanel = new Panel();
      _typeDescriptionBox = new TextBox();
      _errorProvider = new ErrorProvider(components);
      _layout.SuspendLayout();
      _typesPanel.SuspendLayout();
      ((ISupportInitialize)_errorProvider).BeginInit();
      SuspendLayout();
      // 
      // _buttons
      // 
      _buttons.AskSaveOnFormClose = false;
      _buttons.ButtonsFlags = ButtonsFlags.OK | ButtonsFlags.Cancel;
      _buttons.Dock = DockStyle.Bottom;
      _buttons.Location = new System.Drawing.Point(0, 356);
      _buttons.Name = "_buttons";
      _buttons.Size = new System.Drawing.Size(632, 30);
      _buttons.TabIndex = 11;
      _buttons.OK += _buttons_OK;
      // 
      // _nameLabel
      // 
      _nameLabel.AutoSize = true;
      _nameLabel.Dock = DockStyle.Fill;
      _nameLabel.Location = new System.Drawing.Point(3, 329);
      _nameLabel.Name = "_nameLabel";
      _nameLabel.Size = new System.Drawing.Size(121, 27);
      _nameLabel.TabIndex = 1;
      _nameLabel.Text = StudioCoreLocalizationDictionary.FileNameLabel.GetLocalizedString();
      _nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _typesList
      // 
      _typesList.Dock = DockStyle.Fill;
      _typesList.Filter = null;
      // 
      // _typesList.ListView
      // 
      _typesList.ListView.Dock = DockStyle.Fill;
      _typesList.ListView.HideSelection = false;
      _typesList.ListView.Location = new System.Drawing.Point(0, 0);
      _typesList.ListView.MultiSelect = false;
      _typesList.ListView.Name = "_listView";
      _typesList.ListView.ShowItemToolTips = true;
      _typesList.ListView.Size = new System.Drawing.Size(626, 300);
      _typesList.ListView.Sorting = SortOrder.Ascending;
      _typesList.ListView.TabIndex = 1;
      _typesList.ListView.UseCompatibleStateImageBehavior = false;
      _typesList.ListView.KeyDown += _typesList_ListView_KeyDown;
      _typesList.ListView.MouseDoubleClick += _typesList_ListView_MouseDoubleClick;
      _typesList.Location = new System.Drawing.Point(0, 0);
      _typesList.Name = "_typesList";
      _typesList.ShowGroups = true;
      _typesList.ShowImages = true;
      _typesList.Size = new System.Drawing.Size(626, 300);
      _typesList.Sorting = SortOrder.Ascending;
      _typesList.TabIndex = 2;
      _typesList.SelectedItemChanged += _typesList_SelectedItemChanged;
      // 
      // _nameBox
      // 
      _nameBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
      _nameBox.AutoCompleteSource = AutoCompleteSource.ListItems;
      _nameBox.Dock = DockStyle.Fill;
      _nameBox.FlatStyle = FlatStyle.System;
      _nameBox.Location = new System.Drawing.Point(130, 332);
      _nameBox.Name = "_nameBox";
      _nameBox.Size = new System.Drawing.Size(479, 21);
      _nameBox.TabIndex = 3;
      _nameBox.KeyDown += _nameBox_KeyDown;
      _nameBox.TextChanged += _nameBox_TextChanged;
      // 
      // _bottomSplitter
      // 
      _bottomSplitter.Dock = DockStyle.Bottom;
      _bottomSplitter.Location = new System.Drawing.Point(0, 300);
      _bottomSplitter.MinExtra = 100;
      _bottomSplitter.MinSize = 20;
      _bottomSplitter.Name = "_bottomSplitter";
      _bottomSplitter.Size = new System.Drawing.Size(626, 3);
      _bottomSplitter.TabIndex = 7;
      _bottomSplitter.TabStop = false;
      // 
      // _layout
      // 
      _layout.ColumnCount = 3;
      _layout.ColumnStyles.Add(new ColumnStyle());
      _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
      _layout.Controls.Add(_typesPanel, 0, 0);
      _layout.Controls.Add(_nameLabel, 0, 1);
      _layout.Controls.Add(_nameBox, 1, 1);
      _layout.Dock = DockStyle.Fill;
      _layout.Location = new System.Drawing.Point(0, 0);
      _layout.Name = "_layout";
      _layout.RowCount = 2;
      _layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      _layout.RowStyles.Add(new RowStyle());
      _layout.Size = new System.Drawing.Size(632, 356);
      _layout.TabIndex = 12;
      // 
      // _typesPanel
      // 
      _layout.SetColumnSpan(_typesPanel, 3);
      _typesPanel.Controls.Add(_typesList);
      _typesPanel.Controls.Add(_bottomSplitter);
      _typesPanel.Controls.Add(_typeDescriptionBox);
      _typesPanel.Dock = DockStyle.Fill;
      _typesPanel.Location = new System.Drawing.Point(3, 3);
      _typesPanel.MinimumSize = new System.Drawing.Size(300, 120);
      _typesPanel.Name = "_typesPanel";
      _typesPanel.Size = new System.Drawing.Size(626, 323);
      _typesPanel.TabIndex = 0;
      // 
      // _typeDescriptionBox
      // 
      _typeDescriptionBox.Dock = DockStyle.Bottom;
      _typeDescriptionBox.Location = new System.Drawing.Point(0, 303);
      _typeDescriptionBox.Multiline = true;
      _typeDescriptionBox.Name = "_typeDescriptionBox";
      _typeDescriptionBox.ReadOnly = true;
      _typeDescriptionBox.Size = new System.Drawing.Size(626, 20);
      _typeDescriptionBox.TabIndex = 0;
      _typeDescriptionBox.TabStop = false;
      // 
      // _errorProvider
      // 
      _errorProvider.ContainerControl = this;
      // 
      // AddNewFileForm
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(632, 386);
      MinimumSize = new System.Drawing.Size(300, 200);
      Controls.Add(_layout);
      Controls.Add(_buttons);
      Name = "AddNewFileForm";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterScreen;
      Text = StudioCoreLocalizationDictionary.AddNewFileCaption.GetLocalizedString();
      _layout.ResumeLayout(false);
      _layout.PerformLayout();
      _typesPanel.ResumeLayout(false);
      _typesPanel.PerformLayout();
      ((ISupportInitialize)_errorProvider).EndInit();
      ResumeLayout(false);
    }

    #endregion
  }
}
