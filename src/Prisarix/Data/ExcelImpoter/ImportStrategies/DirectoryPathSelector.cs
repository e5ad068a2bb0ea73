/*
 * Lets a select-object editor open a folder picker: Select forwards to the owning strategy's
 * SelectDirectoryPath and returns the chosen path.
 */
using Prisarix.Kit.Editors;

namespace Prisarix.Data.ExcelImpoter.ImportStrategies;

public class DirectoryPathSelector : ISelectObjectEditorSelector
{
  private readonly FilesFromFolderImportStrategy _filesFromFolder;

  public DirectoryPathSelector(FilesFromFolderImportStrategy filesFromFolder)
  {
    _filesFromFolder = filesFromFolder;
  }

  public object Select() => _filesFromFolder.SelectDirectoryPath();
}
