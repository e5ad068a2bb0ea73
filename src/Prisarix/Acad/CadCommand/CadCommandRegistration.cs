/*
 * Holds one command registration as an immutable record of group, name, type and the action to
 * run.
 */
using System;

namespace Prisarix.Acad.CadCommand;

public sealed class CadCommandRegistration : ICadCommandRegistration
{
    /// <summary>
    /// Group, name and action are checked for null before anything is stored, so a registration
    /// never holds a null in those three. Type is an enum and is stored unchecked.
    /// </summary>
    public CadCommandRegistration(string group, string name, CadCommandTypeEnum type, Action action)
    {
        Guard.ThrowIf.Argument.IsNull(group, nameof(group));
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        Guard.ThrowIf.Argument.IsNull(action, nameof(action));

        Group = group;
        Name = name;
        Type = type;
        Action = action;
    }

    public string Group { get; }

    public string Name { get; }

    public CadCommandTypeEnum Type { get; }

    public Action Action { get; }
}
