/*
 * Keeps one room prototype file in memory as a RoomRecordMaster and shows the dialogs that edit,
 * create, open and pick prototypes. Initialize must run before Activate, because it builds the
 * directory and default file paths under the user data path that Activate loads from. Deactivate
 * writes the records back. Creating or opening another file first saves the current one, then
 * replaces both _filePath and _prototypeMaster, so later saves go to the new file.
 */
using Prisarix.Acad;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Prisarix.ObjectLib.ESN.RoomPrototype;

[Component]
public sealed class ElRoomPrototypeSrv : CwComponent, IElRoomPrototypeSrv
{
    private string _filePath;
    private string _dirPath;
    /// <summary>
    /// Null until Activate; SaveRecords and DeletePrototype return early while it is null.
    /// </summary>
    private RoomRecordMaster _prototypeMaster;
    private readonly IGlobVarsService _globVarsService;
    private readonly IDialogStack _dialogStack;

    public ElRoomPrototypeSrv(IGlobVarsService globVarsService, IDialogStack dialogStack)
    {
        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
        Guard.ThrowIf.Argument.IsNull(globVarsService, nameof(globVarsService));
        _globVarsService = globVarsService;
        _dialogStack = dialogStack;
    }

    public override void Initialize()
    {
        _dirPath = OS.PathCombiner.Combine(_globVarsService.UserDataPath, "RoomPrototypes");
        _filePath = OS.PathCombiner.Combine(_dirPath, @"roomPrototypes.prt");
    }

    public override void Activate()
    {
        _prototypeMaster = CreateMasterRecord(_filePath);
        // Without the prototype directory nothing has been saved there yet, so the master starts
        // empty.
        if (Directory.Exists(_dirPath))
            LoadRecords();
    }

    public override void Deactivate()
    {
        SaveRecords();
    }

    internal void SaveRecords()
    {
        if (_prototypeMaster == null) return;
        // A missing directory is created only when there is at least one record. Once the
        // directory exists, even an empty set is saved to the file.
        if (!Directory.Exists(_dirPath))
        {
            if (_prototypeMaster.Children.Count == 0)
                return;
            Directory.CreateDirectory(_dirPath);
        }

        TableFile.Save(_prototypeMaster.Children.OfType<ElRoomPrototypeRecord>(), _filePath);
    }

    private void LoadRecords()
    {
        // Cleared first so that loading into an existing master does not duplicate records.
        _prototypeMaster.Children.Clear();
        foreach (var el in TableFile.Open<ElRoomPrototypeRecord>(_filePath))
            _prototypeMaster.Children.Add(el);
    }

    public void ShowPrototypeEditorForm()
    {
        using var f = new ElPrototypeEditForm(this);
        f.SetData(_prototypeMaster);

        f.ShowDialogOnOwner(_dialogStack);
    }

    internal void AddNewRecord()
    {
        var record = new ElRoomPrototypeRecord();
        _prototypeMaster.Children.Add(record);
    }

    internal void DeletePrototype(ElRoomPrototypeRecord prototype)
    {
        if (_prototypeMaster == null) return;
        _prototypeMaster.Children.Remove(prototype);
    }

    internal RoomRecordMaster CreateNewPrototypeFile()
    {
        SaveRecords();
        string fn;
        using (var dlg = new NewPrototypeDialog())
        {
            dlg.ShowDialogOnOwner(_dialogStack);

            if (dlg.DialogResult == DialogResult.Cancel)
            {
                return null;
            }

            fn = dlg.FileName;
        }

        if (string.IsNullOrEmpty(fn))
            return null;

        // The comparison is case-sensitive: "office" becomes "office.prt", "office.txt" becomes
        // "office.txt.prt", and "office.PRT" becomes "office.PRT.prt". The name is then placed in
        // the prototype directory.
        if (Path.GetExtension(fn) != ".prt")
            fn += ".prt";
        fn = OS.PathCombiner.Combine(_dirPath, fn);

        // A freshly created directory cannot already hold the file, so the existence check is
        // needed only in the else branch.
        if (!Directory.Exists(_dirPath))
            Directory.CreateDirectory(_dirPath);
        else if (File.Exists(fn))
        {
            var info = string.Format((WireCommonLocalizationDictionary.FileAlreadyExists).GetLocalizedString(), Path.GetFileName(fn));
            CwPlatform.ResolveNotNull<IMessageBox>().Show(info, PlatformLocalizationDictionary.Caption, MessageBoxButton.OK, MessageBoxImage.Error);
            return null;
        }
        // The new master starts empty and nothing is written here; the file appears on the next
        // SaveRecords.
        _filePath = fn;
        _prototypeMaster = CreateMasterRecord(fn);

        return _prototypeMaster;
    }

    private static RoomRecordMaster CreateMasterRecord(string fileName)
    {
        var m = new RoomRecordMaster
        {
            Text = string.Format(WireCommonLocalizationDictionary.SystemOfRoomPrototypesWithFileName.GetLocalizedString(),
                        Path.GetFileName(fileName))
        };
        return m;
    }

    internal RoomRecordMaster OpenPrototypeFile()
    {
        SaveRecords();

        var fd = new OpenFileDialog
        {
            InitialDirectory = Directory.Exists(_dirPath) ? _dirPath : _globVarsService.UserDataPath,
            Filter = @"Room prototype files (*.prt)|*.prt"
        };

        // Any result other than OK leaves the current file and records in place.
        if (fd.ShowDialogOnOwner(_dialogStack) != DialogResult.OK)
            return null;

        _filePath = fd.FileName;

        _prototypeMaster = CreateMasterRecord(_filePath);

        LoadRecords();

        return _prototypeMaster;
    }

    public ElRoomPrototypeRecord SelectPrototype()
    {
        using var f = new ElPrototypeEditForm(this);
        {
            f.ChooseBtnVisible = true;
            f.SetData(_prototypeMaster);
            f.ShowDialogOnOwner(_dialogStack);

            // Only a Yes result returns the form's selection; any other way of closing gives null.
            if (f.DialogResult != DialogResult.Yes)
                return null;

            return f.SelectedPrototype;
        }
    }
}
