/*
 * Lets the user choose a space record from the database and opens it in the drawing editor. The
 * proxy component returns the chosen data object, which is loaded as an IDbObject and handed to
 * the space editor controller. The command is module-level and allowed to run outside a project.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Data;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Db.Space;
using Attribute = System.Attribute;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
/// Команда редактирования данных
/// </summary>
[CadCommand, InvokeOutsideProject]
public sealed class EditDbCommand : ICadCommand
{
  private readonly DbDwgEditor.ISpaceEditorController _spaceEditorController;
  private readonly IDatabaseProxyComponent _databaseProxyComponent;

  public EditDbCommand(DbDwgEditor.ISpaceEditorController spaceEditorController,
    IDatabaseProxyComponent databaseProxyComponent) {
    Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
    Guard.ThrowIf.Argument.IsNull(spaceEditorController, nameof(spaceEditorController));

    _spaceEditorController = spaceEditorController;
    _databaseProxyComponent = databaseProxyComponent;
  }

  #region ICadCommand

  public string Group => "CWP_TOOLBAR_CMDS";

  public string Name => "CW_EDIT_DB_IN3D";

  public CadCommandTypeEnum Type => CadCommandTypeEnum.CadModule;

  public void Invoke() {
    var dataObject = _databaseProxyComponent.SelectDataObject(typeof(DbSpace));

    // Null from the selection means nothing was chosen, and the editor is not opened.
    if(dataObject is null) {
      return;
    }

    var dbObject = dataObject.LoadObject<IDbObject>(false);

    _spaceEditorController.Edit(dbObject);
  }

  #endregion
}
