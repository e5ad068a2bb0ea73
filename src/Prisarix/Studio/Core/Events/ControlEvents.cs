/*
 * Holds one Click event and lets any caller raise it, passing sender and arguments straight to the
 * subscribers.
 */
using System;

namespace Prisarix.Studio.Core.Events;

public class ControlEvents : IControlEvents
{
    #region IControlEvents

    public event EventHandler Click;

    public void RaiseClick(object sender, EventArgs eventArgs)
    {
        Click?.Invoke(sender, eventArgs);
    }
    #endregion
}
