/*
 * Exposes the registered commands as a mutable List and takes new registrations through Register.
 */
using System.Collections.Generic;

namespace Prisarix.Acad.CadCommand;

public interface ICadCommandRegister
{
    List<ICadCommandRegistration> Commands { get; }
    void Register(ICadCommandRegistration command);
}
