/*
 * Exposes a single Click event using the standard EventHandler signature.
 */
using System;

namespace Prisarix.Studio.Core.Events;

public interface IControlEvents
{
    event EventHandler Click;
}
