/*
 * Base class for strategies that resolve cells against files in a folder; subclasses supply the
 * name, description and GetValue. DirectoryPath is saved and edited through a SelectObjectEditor,
 * whose DirectoryPathSelector calls SelectDirectoryPath. During initialization an empty path
 * defaults to the Excel file's folder. HasError holds while that folder does not exist.
 */
using System.IO;
using System.Windows.Controls;
using System.Windows.Forms;
using Prisarix.Data.ExcelImpoter.ImportStrategies.Common;
using Prisarix.Data.Localization;
using Prisarix.Kit.Editors;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Attributes;
using Prisarix.Utils;

namespace Prisarix.Data.ExcelImpoter.ImportStrategies;

public abstract class FilesFromFolderImportStrategy : IColumnImportStrategy
{
  public abstract string StrategyName { get; }

  public abstract string StrategyDescription { get; }

  public abstract bool GetValue(IColumnImportStrategyParams strategyParams, out object value);

  public bool IsCustomisable => true;

  public System.Windows.Controls.Control CustomiseControl => null;

  [Serialize]
  [Property(Text = DataBaseLocalizationDictionary.Директория, Category = DataBaseLocalizationDictionary.ПараметрыСтратегии, EditorType = typeof(SelectObjectEditor<DirectoryPathSelector>))]
  public string DirectoryPath { get; set; }

  public string SelectDirectoryPath()
  {
    FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
    // The dialog's result is ignored, so cancelling a new dialog returns its SelectedPath, which
    // is an empty string.
    folderBrowserDialog.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
    return folderBrowserDialog.SelectedPath;
  }

  public virtual void InitializeStrategy(ColumnDataFieldImportProfile column, IImportProfileBase importProfileBase)
  {
    InitializeImagesPath(importProfileBase.ExcelFilePath);
  }

  private void InitializeImagesPath(string excelFilePath)
  {
    // A path the user already set is kept, and nothing happens without an Excel path. For example,
    // "D:\imports\prices.xlsx" gives "D:\imports".
    if (string.IsNullOrEmpty(excelFilePath) || !string.IsNullOrEmpty(DirectoryPath))
    {
      return;
    }

    DirectoryPath = Path.GetDirectoryName(excelFilePath);
  }

  public object ConvertBack(object oldValue) => oldValue;

  /// <summary>
  /// Directory.Exists is false for a null or empty path, so the error shows until a real folder is
  /// set.
  /// </summary>
  public bool HasError => !Directory.Exists(DirectoryPath);

  public string ErrorDescription => LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.УказаннаяДиректорияНеНайдена);
}
