/*
 * Shows WPF save and open file dialogs through the ShowDialogOnOwner extension with the injected
 * IDialogStack, and reports the outcome as a bool plus out values. Each method builds a new dialog
 * from the filter, default name and initial folder, and shows it. It then copies the dialog's
 * FileName to the out parameter, and in one overload FilterIndex as well, before turning the
 * nullable result into a bool.
 */
using Guard;
using Microsoft.Win32;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;

namespace Prisarix.Wpf;

[Component]
public sealed class BvFileDialogService : IFileDialog {
  #region Fieilds

  private readonly IDialogStack _dialogStack;

  #endregion

  #region Constructors

  public BvFileDialogService(IDialogStack dialogStack) {
    // Every method passes the stack to ShowDialogOnOwner, so a null stack is rejected here rather
    // than at first use.
    ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
    _dialogStack = dialogStack;
  }

  #endregion

  #region Implementation of IFileDialog

  public bool ShowSaveDialog(out string fileName, string filter, string defaultName = null, string initialDir = null) {
    SaveFileDialog dialog = new SaveFileDialog() {
      Filter = filter, FileName = defaultName, InitialDirectory = initialDir
    };

    bool? result = dialog.ShowDialogOnOwner(_dialogStack);
    fileName = dialog.FileName;
    // A null result counts as false, and fileName is assigned even when the dialog was not
    // confirmed, so callers must check the returned bool first.
    return result.GetValueOrDefault();
  }

  public bool ShowSaveDialog(out string fileName, out int choosenFilter, string filter, string defaultName = null, string initialDir = null) {
    SaveFileDialog dialog = new SaveFileDialog() {
      Filter = filter, FileName = defaultName, InitialDirectory = initialDir
    };

    bool? result = dialog.ShowDialogOnOwner(_dialogStack);
    fileName = dialog.FileName;
    // FilterIndex is one-based, so choosing the first pattern pair in filter gives 1.
    choosenFilter = dialog.FilterIndex;
    return result.GetValueOrDefault();
  }

  public bool ShowOpenDialog(out string fileName, string filter, string defaultName = null, string initialDir = null) {
    OpenFileDialog dialog = new OpenFileDialog() {
      Filter = filter, FileName = defaultName, InitialDirectory = initialDir
    };

    bool? result = dialog.ShowDialogOnOwner(_dialogStack);
    fileName = dialog.FileName;
    return result.GetValueOrDefault();
  }

  #endregion
}
