/*
 * Asks the user for a save path with a WPF SaveFileDialog shown through ShowDialogOnOwner on the
 * injected IDialogStack, and returns the chosen name or null.
 */
using System.Windows;
using Guard;
using Microsoft.Win32;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;

namespace Prisarix.Wpf {
  [Component]
  public class FileDialogService : IFileDialogService {
    #region Fields

    private readonly IDialogStack _dialogStack;

    #endregion

    #region Constructors

    public FileDialogService(IDialogStack dialogStack) {
      ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));

      _dialogStack = dialogStack;
    }

    #endregion

    #region Implementation of IFileDialogService

    public string Show(string fileName, string defaultExt, string filter) {
      SaveFileDialog dialog = new SaveFileDialog() { FileName = fileName, DefaultExt = defaultExt, Filter = filter };

      // Any result other than true, null included, makes the method return null instead of a file
      // name.
      if (!dialog.ShowDialogOnOwner(_dialogStack).GetValueOrDefault())
        return null;

      return dialog.FileName;
    }

    #endregion
  }
}
