/*
 * Pairs a command's group, name and run kind with the Action it runs.
 */
using System;

namespace Prisarix.Acad.CadCommand;

public interface ICadCommandRegistration
{
    string Group { get; }
    string Name { get; }
    CadCommandTypeEnum Type { get; }
    Action Action { get; }
}
