/*
 * Component that keeps data tables as files under FilePath and runs their lifecycle. Initialize
 * calls AddTables to fill _tableList, and Activate reads each table's file into its records.
 * ShowTableEditor opens the editor and marks the tables modified, and Deactivate writes them all
 * back only when that flag is set. LoadDefaultTable swaps a table's rows for those of its
 * _source.xml companion. FilePath is a protected field this class never assigns, and every table
 * path is built from it.
 */
using Prisarix.ModuleBase;
using Prisarix.CAE.Model.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Utils;
using static Prisarix.OS;
using Prisarix;

namespace Prisarix.CAE.Model.TableService {
  /// <summary>  Сервис таблиц, необходимых для работы приложения
  /// Интерфейс деятельности позволяет просмотреть таблицы во время работы приложения  </summary>
  public partial class TableServiceBase : CwComponent, ITableServiceWizard {
    private readonly IMessageBox _messageBox;
    private readonly ITableEditorService _tableEditorService;
    protected string FilePath;
    private bool _isModifiedTables;
    protected readonly System.Collections.Generic.List<ICaeColumnInfoTable> _tableList = new System.Collections.Generic.List<ICaeColumnInfoTable>();


    protected TableServiceBase(IMessageBox messageBox, ITableEditorService tableEditorService) {
      Guard.ThrowIf.Argument.IsNull(tableEditorService, nameof(tableEditorService));
      Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
      _messageBox = messageBox;
      _tableEditorService = tableEditorService;
    }

    public override void Initialize() {
      AddTables();
    }

    public override void Activate() {
      // Each table is read on its own, so a file that fails to read leaves only its table
      // unloaded and the following tables still load.
      foreach (var table in _tableList) {
        try {
          var sourceFile = PathCombiner.Combine(FilePath, table.FileName);
          // This stays null when the file is missing, so a missing file and an empty one get the
          // same warning below.
          System.Collections.IList tableRows = null;
          if (System.IO.File.Exists(sourceFile)) {
            tableRows = TableFile.Open(table.TypeOfRecord, sourceFile);
            // Rows are appended to whatever the table already holds; nothing here clears it first.
            foreach (var row in tableRows) {
              table.AddNewRecord(row);
            }
          }
          if (tableRows is null || tableRows.Count == 0) {
            if (table is ICaeAllowEmptyTable)
              continue;
            var error = CaeModelLocalizationDictionary.Таблица__0__НеМожетБытьПустой_ПопробуйтеПереустановитьПриложениеИлиЗаполнитьТаблицу_.GetLocalizedString();
            _messageBox.Show(string.Format(error, sourceFile),PlatformLocalizationDictionary.Error, MessageBoxButton.Ok, MessageBoxImage.Warning);
          }
        }
        catch (System.Exception e) {
          // A read error is only logged; the user sees no message for it.
          ExceptionLogger.Log(e, CaeModelLocalizationDictionary.ЗагрузкаТаблицTableServiceBase.GetLocalizedString());
        }
      }
    }

    public override void Deactivate() {
      if (_isModifiedTables) {
        Save();
      }
    }

    public void ShowTableEditor() {
      _tableEditorService.EditTable(_tableList, this);
      // Any opening of the editor counts as a change, so Deactivate rewrites every table file
      // whether or not rows were edited.
      SetModified();
    }

    public System.Collections.Generic.List<ICaeColumnInfoTable> TableList => _tableList;

    private void SetModified() {
      _isModifiedTables = true;
    }

    public void Save() {
      foreach (var table in _tableList) {
        // There is no catch here, so one failing table stops the tables after it from being
        // written.
        TableFile.Save(table.TypeOfRecord, table.RecordList, PathCombiner.Combine(FilePath, table.FileName));
      }
    }

    void ITableServiceWizard.LoadDefaultTable(ICaeColumnInfoTable table) {
      // For FileName "cables.xml" this looks for "cables_source.xml" in FilePath; the existence
      // check comes before the clear, so a missing default file leaves the current rows untouched.
      var res = System.IO.Path.GetFileNameWithoutExtension(table.FileName) + "_source.xml";
      var file = PathCombiner.Combine(FilePath, res);
      try {
        if (!System.IO.File.Exists(file)) { return; }
        table.RecordList.Clear();
        foreach (var row in TableFile.Open(table.TypeOfRecord, file)) {
          table.AddNewRecord(row);
        }
      }
      catch (System.Exception e) {
        var message = string.Format(CaeModelLocalizationDictionary.НевозможноСчитатьФайл__0_.GetLocalizedString(), file);
        ExceptionLogger.Log(e, message);
      }
    }

  }
}
