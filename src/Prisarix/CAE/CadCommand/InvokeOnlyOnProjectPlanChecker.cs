/*
 * Support checker that lets commands marked InvokeOnlyOnProjectPlan run only while the engineering
 * project service reports the current page as part of the project. The constructor fills a
 * name-to-flag cache from every injected command, and Support reads it. For a name it has not
 * seen, Support looks the name up in the command register, records it as unmarked and allows it.
 * Notify prints the localized not-open message to the CAD console.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.CadCommand;

[CadCommandSupportChecker]
public sealed class InvokeOnlyOnProjectPlanChecker : ICadCommandSupportChecker
{
    private readonly ICadCommandRegister _cadCommandRegister;
    private readonly IEngProjectService _engProjectService;
    private readonly IAcadHighlightManager _acadHighlightManager;
    /// <summary>
    /// Maps a command name to whether its class carries the attribute; unmarked names are stored as
    /// false rather than left out.
    /// </summary>
    private readonly Dictionary<string, bool> _commandsCache = [];
        
    public InvokeOnlyOnProjectPlanChecker(IEngProjectService engProjectService, 
        ICadCommandRegister cadCommandRegister, 
        IAcadHighlightManager acadHighlightManager, 
        IEnumerable<ICadCommand> commands)
    {
        Guard.ThrowIf.Argument.IsNull(acadHighlightManager);
        Guard.ThrowIf.Argument.IsNull(cadCommandRegister);
        Guard.ThrowIf.Argument.IsNull(commands);
        Guard.ThrowIf.Argument.IsNull(engProjectService);

        _engProjectService = engProjectService;
        _cadCommandRegister = cadCommandRegister;
        _acadHighlightManager = acadHighlightManager;
            
        AddCommandsToCache(commands);
    }
        
    private void AddCommandsToCache(IEnumerable<ICadCommand> commands)
    {
        foreach (var command in commands)
        {
            var canInvoke = IsCanInvokeOnlyOnProjectPlan(command);
            // One name may stand for commands of several products (the CAD's command table qualifies it by the
            // group); the checks go by the name alone, so the name keeps one entry, the last command's.
            _commandsCache[command.Name] = canInvoke;
        }
    }
        
    private static bool IsCanInvokeOnlyOnProjectPlan(ICadCommand command)
    {
        return command.GetType().GetCustomAttribute<InvokeOnlyOnProjectPlanAttribute>() != null;
    }
        
    public bool Support(string commandName)
    {
        var isCommandCached = _commandsCache.TryGetValue(commandName, out var isOnlyOnProjectPlanSupported);
        // This is queried on every call, though only cached names use the result.
        var isCommandNotSupported = _engProjectService.isCurrentPageInProject();
        if (isCommandCached)
            return isCommandNotSupported || !isOnlyOnProjectPlanSupported;
            
        // An unknown name throws CadCommandException with the name as its message before anything
        // is cached, so the next call looks it up again.
        var command = GetCommand(commandName);
        AddCommandToCache(command);
        return true;
    }
        
    private void AddCommandToCache(ICadCommandRegistration command)
    {
        Guard.ThrowIf.Argument.IsNull(command);
        // Add cannot collide here, because Support reaches this only after TryGetValue missed for
        // the same name.
        _commandsCache.Add(command.Name,false);
    }
        
    private ICadCommandRegistration GetCommand(string commandName)
    {
        var command = _cadCommandRegister.Commands.FirstOrDefault(c => c.Name == commandName);
        if (command == null)
            throw new CadCommandException(commandName);
        return command;
    }
        
    public void Notify()
    {
        var message = $"\n{SR.CW_PROJECT_NOT_OPEN.GetLocalizedString()}";
        _acadHighlightManager.AcadConsolePrint(message);
    }
}
