using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Keeps the value-changed subscriptions that a <see cref="CustomPropertyDescriptor"/> makes on
    /// its item property for each component. The components are held weakly; a subscription is
    /// removed by component and handler alone, as <see cref="System.ComponentModel.PropertyDescriptor.RemoveValueChanged"/>
    /// gives them.
    /// </summary>
    internal sealed class CustomPropertyDescriptorWeakEventManager
    {
        private readonly ConditionalWeakTable<object, List<KeyValuePair<IItemProperty, EventHandler>>> _listeners =
            new ConditionalWeakTable<object, List<KeyValuePair<IItemProperty, EventHandler>>>();

        /// <summary>
        /// Subscribes the handler to the changes of the property value of the component.
        /// </summary>
        public void AddListener(IItemProperty itemProperty, object component, EventHandler handler)
        {
            if (itemProperty == null || component == null || handler == null)
            {
                return;
            }

            var list = _listeners.GetOrCreateValue(component);
            lock (list)
            {
                list.Add(new KeyValuePair<IItemProperty, EventHandler>(itemProperty, handler));
            }

            itemProperty.AddValueChangedHandler(component, handler);
        }

        /// <summary>
        /// Removes the handler's subscription for the component.
        /// </summary>
        public void RemoveListener(object component, EventHandler handler)
        {
            if (component == null || handler == null || !_listeners.TryGetValue(component, out var list))
            {
                return;
            }

            IItemProperty itemProperty = null;
            lock (list)
            {
                var index = list.FindIndex(pair => pair.Value == handler);
                if (index < 0)
                {
                    return;
                }

                itemProperty = list[index].Key;
                list.RemoveAt(index);
            }

            itemProperty.RemoveValueChangedHandler(component, handler);
        }
    }
}
