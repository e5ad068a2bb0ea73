/*
 * Support checker that blocks commands marked InvokeOnlyOnOpenPlan while the database setter
 * reports no current document. At construction it reflects over every injected command and keeps
 * the names of the marked ones. Support then answers from that set alone, so any name absent from
 * it, including a command that was never injected, is allowed.
 */
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;

namespace Prisarix.CAE.CadCommand;

[CadCommandSupportChecker]
public sealed class InvokeOnlyOnOpenPlanChecker : ICadCommandSupportChecker
{
    private readonly IAcadDBSetter _acadDBSetter;
    /// <summary>
    /// Holds only the names of marked commands; repeated names collapse into one entry.
    /// </summary>
    private readonly HashSet<string> _commandsCache = [];
        
    public InvokeOnlyOnOpenPlanChecker(IAcadDBSetter acadDBSetter, 
        ICadCommandRegister cadCommandRegister, 
        IEnumerable<ICadCommand> commands)
    {
        Guard.ThrowIf.Argument.IsNull(acadDBSetter);
        Guard.ThrowIf.Argument.IsNull(cadCommandRegister);
        Guard.ThrowIf.Argument.IsNull(commands);
            
        _acadDBSetter = acadDBSetter;
        AddCommandsToCache(commands);
    }
        
    public bool Support(string commandName)
    {
        Guard.ThrowIf.Argument.IsNull(commandName);
        // For example, a marked name with IsCurrentDoc false gives false, and any unmarked name
        // gives true.
        return !_commandsCache.Contains(commandName) || _acadDBSetter.IsCurrentDoc();
    }
        
    public void Notify()
    {
    }

    private void AddCommandsToCache(IEnumerable<ICadCommand> commands)
    {
        foreach (var command in commands)
        {
            var attr = command.GetType().GetCustomAttribute<InvokeOnlyOnOpenPlanAttribute>();
            if (attr != null)
                _commandsCache.Add(command.Name);
        }
    }
}
