/*
 * Returns the command instance registered for a given command type.
 */
using System;

namespace Prisarix.Studio.Core;

public interface IStudioCommandsRegister
{
    ICommand GetCommand(Type commandType);
}
