/*
 * Builds a native context menu for the selected objects and runs the entry the user picks. GetMenu
 * asks the menu builder for supported commands, gives each a fresh index from the index factory,
 * and places each under popups built from its parent path. IsCommandHandler and ExecuteCommand map
 * a picked index back to its command through the stored map. Each GetMenu call replaces that map,
 * so only indices from the latest menu resolve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace Prisarix.Acad.CadContextMenu;

[Component]
public sealed class MenuHandler : IMenuHandler
{
    private readonly char _normalizationSeparator = '/';
    private readonly IAcadCmdService _acadCmdService;
    private readonly ICadContextMenuFactory _cadContextMenuFactory;
    private readonly IIndexFactory _indexFactory;
    private readonly IMenuBuilder _menuBuilder;
    private readonly string[] _separators = { "/" };
    /// <summary>
    /// Maps index to command for the most recently built menu; it starts empty, so lookups before
    /// any GetMenu call find nothing.
    /// </summary>
    private Dictionary<int, MenuCommand> _commands = new();

    public MenuHandler(ICadContextMenuFactory cadContextMenuFactory, IIndexFactory indexFactory,
        IMenuBuilder menuBuilder,
        IAcadCmdService acadCmdService)
    {
        Guard.ThrowIf.Argument.IsNull(acadCmdService, nameof(acadCmdService));
        Guard.ThrowIf.Argument.IsNull(cadContextMenuFactory, nameof(cadContextMenuFactory));
        Guard.ThrowIf.Argument.IsNull(indexFactory, nameof(indexFactory));
        Guard.ThrowIf.Argument.IsNull(menuBuilder, nameof(menuBuilder));

        _cadContextMenuFactory = cadContextMenuFactory;
        _indexFactory = indexFactory;
        _menuBuilder = menuBuilder;
        _acadCmdService = acadCmdService;
    }

    public bool IsCommandHandler(int index)
    {
        return _commands.ContainsKey(index);
    }

    public void ExecuteCommand(int index)
    {
        if (!_commands.TryGetValue(index, out var command))
        {
            return;
        }

        // The command name and its parameters are sent as two newline-terminated strings, as if
        // typed at the command line; with no parameters the second string is empty.
        _acadCmdService.SendStringToExecute(command.Command.Name + "\n");
        _acadCmdService.SendStringToExecute(command.Parameters);
    }

    public uint GetMenu(GlobalId[] objIds)
    {
        Guard.ThrowIf.Argument.IsNull(objIds, nameof(objIds));

        IReadOnlyList<MenuCommand> commands = _menuBuilder.GetSupportedContextMenuCommands(objIds.ToList().AsReadOnly());

        // Registration must come before CreateMenu, which reads the indices from the newly
        // replaced map.
        RegisterCommands(commands);

        return CreateMenu();
    }

    private uint CreateMenu()
    {
        using ICadContextMenu root = _cadContextMenuFactory.Create();

        // Popups are shared across commands by their cumulative path, so two commands with parent
        // "A/B" land in the same submenu instead of creating two.
        var created = new Dictionary<string, ICadContextMenu>();

        foreach ((int index, MenuCommand? command) in _commands)
        {
            Guard.ThrowIf.Variable.IsNull(command, nameof(command));
            string[] pathParts = TrimPath(command.Parent);
            string label = command.Label;

            ICadContextMenu parent = GetOrCreatePopup(root, created, pathParts);
            parent.AppendMenuItem(index, label);
        }

        return root.GetHmenu();
    }

    private ICadContextMenu GetOrCreatePopup(ICadContextMenu root,
        IDictionary<string, ICadContextMenu> cache,
        string[] pathParts)
    {
        if (pathParts.IsEmpty())
        {
            return root;
        }

        // TrimPath never yields blank parts, so this precondition only rejects other callers that
        // pass nothing but blanks.
        Guard.ThrowIf.Precondition.Failed(!pathParts.All(string.IsNullOrWhiteSpace),
            "!pathParts.All(string.IsNullOrWhiteSpace)");

        ICadContextMenu current = root;
        string key = string.Empty;
        foreach (string part in pathParts)
        {
            // Keys are cumulative paths joined with '/'; for example, parts [A, B] give keys "A"
            // then "A/B", so a B under a different parent gets its own popup.
            key = string.IsNullOrWhiteSpace(key)
                ? part
                : string.Join(_normalizationSeparator, key, part);

            if(!cache.TryGetValue(key, out var next))
            {
                next = current.AppendPopupMenuItem(part);
                cache[key] = next;
            }

            Guard.ThrowIf.Variable.IsNull(next, nameof(next));

            current = next;
        }

        return current;
    }

    private string[] TrimPath(string? path)
    {
        // Splits on '/', trims each piece and drops blank ones: " A / /B " gives [A, B]. A null or
        // blank path gives no parts, which means the root menu.
        return !string.IsNullOrWhiteSpace(path)
            ? path.Split(_separators, StringSplitOptions.RemoveEmptyEntries)
                .Select(entry => entry.Trim()).Where(entry => entry.Length > 0).ToArray()
            : Array.Empty<string>();
    }

    private void RegisterCommands(IEnumerable<MenuCommand> commands)
    {
        // Keys cannot collide because the index factory's counter only grows; ToDictionary would
        // throw on a duplicate key.
        _commands = commands.ToDictionary(_ => _indexFactory.Next());
    }
}
