/*
 * Applies one user-entered height to traces only, meaning slope traces and vertical traces taken
 * from the current selection or a new one. Objects that are only mounting-height providers are
 * filtered out, an empty result prints a localized notice, and a non-zero height is passed with
 * the id list to the update service.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Model.Localization;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.ObjectHeightUpdateService;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.CadCommand.Commands
{
  [CadCommand]
  internal sealed class ChangeTracesHeightCadCommand : ICadCommand
  {
    private readonly ICadOpenService _selectionManager;

    private readonly IUpdateObjectsHeightService _objectsHeightUpdater;

    private readonly IAcadHighlightManager _highlightManager;

    public ChangeTracesHeightCadCommand(ICadOpenService selectionManager,
      IUpdateObjectsHeightService objectsHeightUpdater,
      IAcadHighlightManager highlightManager) {
      Guard.ThrowIf.Argument.IsNull(selectionManager, nameof(selectionManager));
      Guard.ThrowIf.Argument.IsNull(objectsHeightUpdater, nameof(objectsHeightUpdater));
      Guard.ThrowIf.Argument.IsNull(highlightManager, nameof(highlightManager));

      _selectionManager = selectionManager;
      _objectsHeightUpdater = objectsHeightUpdater;
      _highlightManager = highlightManager;
    }

    #region ACAD: команды AutoCAD

    public string Group => "CWP_TOOLBAR_CMDS";

    public string Name => "CW_CHANGE_TRACES_HEIGHT";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadProject | CadCommandTypeEnum.CadModule;

    public void Invoke() {
      var selectObjectIds = _selectionManager
        .GetSelectedOrSelectObjects()
        .Where(selectedObject =>
          selectedObject is ISlopeTrace ||
          selectedObject is IVerticalTrace);

      var acadObjectIds = selectObjectIds.ToList();

      if(acadObjectIds.Count == 0) {
        var emptySelectionObjectsStr =
          CaeModelLocalizationDictionary.ВыделенияОбъектовНеПроизошло2.GetLocalizedString();

        _highlightManager.AcadConsolePrint(emptySelectionObjectsStr);

        return;
      }

      var askPromt =
        CaeModelLocalizationDictionary.ВведитеНовоеЗначениеВысоты.GetLocalizedString();

      var newHeight = _highlightManager.AcadGetReal(askPromt);

      // Zero doubles as the cancel value, so an entered 0 leaves every height unchanged.
      if(newHeight == 0) {
        return;
      }

      // The same update service serves the other height commands; this command differs from them
      // only in the filter above.
      _objectsHeightUpdater.UpdateHeights(acadObjectIds, newHeight);
    }

    #endregion
  }
}
