/*
 * Lets the user set one new height on every selected object that is a slope trace, a vertical
 * trace or a mounting-height provider. The command takes the current selection or asks for one,
 * filters it by those three interfaces, and prints a message when nothing qualifies. Otherwise it
 * prompts for a real number and passes the list and the value to the height update service.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Model.Localization;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.ObjectHeightUpdateService;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.CadCommand.Commands
{
  [CadCommand]
  internal sealed class ChangeObjectsHeightCadCommand : ICadCommand
  {
    private readonly ICadOpenService _selectionManager;
    private readonly IUpdateObjectsHeightService _objectsHeightUpdater;
    private readonly IAcadHighlightManager _highlightManager;

    public ChangeObjectsHeightCadCommand(ICadOpenService selectionManager,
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

    public string Name => "CW_CHANGE_HEIGHT";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadProject | CadCommandTypeEnum.CadModule;

    public void Invoke() {
      var selectObjectIds = _selectionManager
        .GetSelectedOrSelectObjects()
        .Where(selectedObject =>
          selectedObject is ISlopeTrace ||
          selectedObject is IMountingHeightProvider ||
          selectedObject is IVerticalTrace);

      // Materialising the filtered sequence runs the filter once and gives both a Count to test
      // and a list to hand to the updater.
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

      // A result of exactly 0 ends the command without updating, so zero itself is never applied
      // as a height; any other value, negative included, goes through.
      if(newHeight == 0) {
        return;
      }

      _objectsHeightUpdater.UpdateHeights(acadObjectIds, newHeight);
    }

    #endregion
  }
}
