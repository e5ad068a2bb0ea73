/*
 * Support checker that allows only commands whose class carries InvokeOutsideProject unless the
 * CAE settings manager reports an open project. The constructor caches each injected command's
 * name with that flag. Support answers from the cache. For a name not yet seen, Support requires
 * it to exist in the command register, caches it as unflagged, and answers with the project-open
 * state alone. Notify prints the localized outside-project message to the CAD console.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Module;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.CadCommand;

[CadCommandSupportChecker]
public sealed class InvokeOutsideProjectChecker : ICadCommandSupportChecker
{
    private readonly ICaeServiceSettingsManager _caeServiceSettingsManager;
    private readonly ICadCommandRegister _cadCommandRegister;
    private readonly IAcadHighlightManager _acadHighlightManager;
    /// <summary>
    /// Maps a name to its flag; a false entry means the command needs an open project.
    /// </summary>
    private readonly Dictionary<string, bool> _commandsCache = [];

    public InvokeOutsideProjectChecker(ICaeServiceSettingsManager caeServiceSettingsManager, 
        ICadCommandRegister cadCommandRegister, 
        IAcadHighlightManager acadHighlightManager, 
        IEnumerable<ICadCommand> commands)
    {
        Guard.ThrowIf.Argument.IsNull(caeServiceSettingsManager);
        Guard.ThrowIf.Argument.IsNull(cadCommandRegister);
        Guard.ThrowIf.Argument.IsNull(acadHighlightManager);
        Guard.ThrowIf.Argument.IsNull(commands);

        _caeServiceSettingsManager = caeServiceSettingsManager;
        _cadCommandRegister = cadCommandRegister;
        _acadHighlightManager = acadHighlightManager;
        AddCommandsToCache(commands);
    }

    public bool Support(string commandName)
    {
        Guard.ThrowIf.Argument.IsNull(commandName);
        var isCommandInCache = _commandsCache.TryGetValue(commandName, out var isInvokeOutsideProject);
        if (isCommandInCache)
            return isInvokeOutsideProject || _caeServiceSettingsManager.IsProjectOpened;

        // An unregistered name throws CadCommandException carrying the name, and nothing is
        // cached.
        var command = GetCommand(commandName);
        AddCommandsToCache(command);
        return _caeServiceSettingsManager.IsProjectOpened;
    }

    public void Notify()
    {
        var message = $"\n{SR.CW_PROJECT_NOT_OPEN_OUTSIDE.GetLocalizedString()}";
        _acadHighlightManager.AcadConsolePrint(message);
    }

    private void AddCommandsToCache(IEnumerable<ICadCommand> commands)
    {
        foreach (var command in commands)
        {
            var isInvokeOutsideProject = IsCanInvokeOutsideProject(command);
            // One name may stand for commands of several products (the CAD's command table qualifies it by the
            // group); the checks go by the name alone, so the name keeps one entry, the last command's.
            _commandsCache[command.Name] = isInvokeOutsideProject;
        }
    }
        
    private static bool IsCanInvokeOutsideProject(ICadCommand command)
    {
        return command.GetType().GetCustomAttribute<InvokeOutsideProjectAttribute>() != null;
    }
        
    private ICadCommandRegistration GetCommand(string commandName)
    {
        var command = _cadCommandRegister.Commands.FirstOrDefault(c => c.Name == commandName);
        if (command == null)
            throw new CadCommandException(commandName);
        return command;
    }
        
    private void AddCommandsToCache(ICadCommandRegistration command)
    {
        // Add cannot meet an existing key, because Support calls this only after the lookup for
        // this exact name missed.
        _commandsCache.Add(command.Name, false);
    }
}
