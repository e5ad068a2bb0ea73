/*
 * Builds the plan context menu for a single editable space, or an object that provides one.
 * IsSupport decides whether the selection qualifies; GetMenuItems repeats that check, then adds an
 * item for each update command from the space command provider and each database window trigger
 * command from the window callback service. Every menu item runs on a one-element list holding the
 * selected data object.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Data.DataBaseMager;
using Prisarix.Data.Forms.WPF;
using Prisarix.Kit.ContextMenu;
using Prisarix.Platform.WindowCommandsCallback;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using IDataObject = Prisarix.Data.IDataObject;

namespace Prisarix.CAE.Db.Space;

/// <summary>
/// Обработка ПКМ по <see cref="IDbSpace"/> на плане.
/// </summary>
[Component]
public sealed class EditKitOnPlanContextMenuManager
    : IDataBaseContextMenuManager
    , IContextMenuManager
{
    private readonly IWindowCommandsCallbackService _windowCommandsCallbackService;
    private readonly IDbSpaceCommandProvider _dbSpaceCommandProvider;

    public EditKitOnPlanContextMenuManager(
        IWindowCommandsCallbackService windowCommandsCallbackService,
        IDbSpaceCommandProvider dbSpaceCommandProvider)
    {
        Guard.ThrowIf.Argument.IsNull(windowCommandsCallbackService, nameof(windowCommandsCallbackService));
        Guard.ThrowIf.Argument.IsNull(dbSpaceCommandProvider, nameof(dbSpaceCommandProvider));

        this._windowCommandsCallbackService = windowCommandsCallbackService;
        this._dbSpaceCommandProvider = dbSpaceCommandProvider;
    }

    public List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, IReadOnlyCollection<IItem> selectedItems)
    {
        var result = new List<ContextMenuCommandItem>();

        // Rechecked here so a direct call with an unsuitable selection returns an empty list.
        if (!this.IsSupport(isReadOnly, selectedItems))
        {
            return result;
        }

        if (selectedItems.First() is not IDataObject dataObject)
        {
            return result;
        }

        // One list is captured by every click delegate below, so all commands act on the same
        // selected object.
        var dataObjects = new List<IDataObject>() { dataObject };

        // Обновление зависимых MaterialSet
        foreach (var command in this._dbSpaceCommandProvider.GetCommands())
        {
            // Other command kinds from the provider are ignored.
            if (command is IUpdateSpaceDbCommand updateSpaceDbCommand)
            {
                var contextMenuItem = new ContextMenuCommandItem(
                    updateSpaceDbCommand.IdName,
                    updateSpaceDbCommand.Text,
                    Images.RefreshElement,
                    _ => updateSpaceDbCommand.Execute(dataObjects));

                result.Add(contextMenuItem);
            }
        }

        var commandProvider = this._windowCommandsCallbackService.GetCommandProvider();
        // Without a command provider the menu holds only the update commands.
        if (commandProvider is null)
        {
            return result;
        }

        foreach (var command in commandProvider.GetCommands())
        {
            if (command is IDataBaseWindowTriggerCommand dbCommand)
            {
                // The click delegate is fetched once while building the menu and reused when the
                // item is chosen.
                var click = this._windowCommandsCallbackService.GetClick(dbCommand);
                
                var contextMenuItem = new ContextMenuCommandItem(
                    dbCommand.IdName,
                    dbCommand.Text,
                    Images.Edit,
                    _ => click(dataObjects));

                result.Add(contextMenuItem);
            }
        }

        return result;
    }

    public bool IsSupport(bool isReadOnly, IReadOnlyCollection<IItem> selectedItems)
    {
        if (isReadOnly)
        {
            return false;
        }

        // Null, empty and multi-item selections are all refused.
        if (selectedItems is null || selectedItems.Count != 1)
        {
            return false;
        }

        if (selectedItems.First() is not IDataObject dataObject)
        {
            return false;
        }

        // A prefab provider with no prefab reference is refused even when it is, or provides, a
        // space.
        if (dataObject.Object is IPrefabProvider prefabProvider && prefabProvider.DbPrefabRef is null)
        {
            return false;
        }

        // Anything else qualifies only if its object is a space or a space provider.
        return dataObject.Object is IDbSpace or IDbSpaceProvider;
    }

    public int Order => 100;
}
