/*
 * Exposes the current AiAccess value, a Save method and a Changed event.
 */
using System;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.AiBridge.Channel;

public interface IAiAccessStore
{
    AiAccess Current { get; }
    void Save(AiAccess access);
    event EventHandler? Changed;
}
