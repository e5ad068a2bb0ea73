/*
 * Supplies the database window with a trigger command that opens the first of the given data
 * objects in the drawing editor, using the identifier and localized caption exposed as IdName and
 * Text.
 */
using Prisarix.Data.Forms.WPF;
using Prisarix.Data;
using Prisarix.Platform;
using Prisarix.Utils;
using System.Linq;
using System.Collections.Generic;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.CadCommand.Commands
{
  [Component]
  public sealed class EditDbCommandFromDb :
    IDataBaseWindowTriggerCommand
  {
    public string IdName { get; } = "_editInDwg";

    public string Text { get; } =
      PlatformLocalizationDictionary.Изменить.GetLocalizedString();

    private readonly DbDwgEditor.ISpaceEditorController _spaceEditorController;

    public EditDbCommandFromDb(
      DbDwgEditor.ISpaceEditorController spaceEditorController
    ) {
      Guard.ThrowIf.Argument.IsNull(spaceEditorController, nameof(spaceEditorController));

      _spaceEditorController = spaceEditorController;
    }

    public void Execute(List<IDataObject> data) {
      // A null list, an empty list, or a first item whose Object is not an IDbObject all give null
      // here; items after the first are ignored.
      var dbObject = data?.FirstOrDefault()?.Object as IDbObject;

      if(dbObject is null) {
        return;
      }

      _spaceEditorController.Edit(dbObject);
    }
  }
}
