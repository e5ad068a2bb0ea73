using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Event handlers kept per owner object: one property description serves many objects, and a
    /// change of the value of one object raises only the handlers registered for that object. The
    /// owners are held weakly, so a registration does not keep an object alive.
    /// </summary>
    public sealed class EventSet
    {
        private readonly ConditionalWeakTable<object, List<EventHandler>> _handlers =
            new ConditionalWeakTable<object, List<EventHandler>>();

        /// <summary>
        /// Adds a handler for the owner.
        /// </summary>
        public void RegisterEventHandler(object owner, EventHandler eventHandler)
        {
            if (owner == null || eventHandler == null)
            {
                return;
            }

            var list = _handlers.GetOrCreateValue(owner);
            lock (list)
            {
                list.Add(eventHandler);
            }
        }

        /// <summary>
        /// Removes one registration of the handler for the owner.
        /// </summary>
        public void DeregisterEventHandler(object owner, EventHandler eventHandler)
        {
            if (owner == null || eventHandler == null || !_handlers.TryGetValue(owner, out var list))
            {
                return;
            }

            lock (list)
            {
                list.Remove(eventHandler);
            }
        }

        /// <summary>
        /// Calls the handlers registered for the owner, in the order they were added.
        /// </summary>
        public void RaiseEvent(object owner, object sender, EventArgs e)
        {
            if (owner == null || !_handlers.TryGetValue(owner, out var list))
            {
                return;
            }

            EventHandler[] handlers;
            lock (list)
            {
                handlers = list.ToArray();
            }

            foreach (var handler in handlers)
            {
                handler(sender, e);
            }
        }
    }
}
