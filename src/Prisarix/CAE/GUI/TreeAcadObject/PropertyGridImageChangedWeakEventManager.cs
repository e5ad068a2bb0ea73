using System;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform.WeakEventManager;

namespace Prisarix.CAE.GUI.TreeAcadObject
{
    /// <summary>
    /// Weak subscription to <see cref="IPropertyGridImageProvider.PropertyGridImageChanged"/>, so a
    /// tree item that shows an object's picture can be collected while the object lives on.
    /// </summary>
    public sealed class PropertyGridImageChangedWeakEventManager : CwWeakEventManager<IPropertyGridImageProvider, EventArgs, ICwWeakEventListener>
    {
        public static void AddListener(IPropertyGridImageProvider source, ICwWeakEventListener listener)
        {
            Guard.ThrowIf.Argument.IsNull(listener, nameof(listener));
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));

            GetEventManager<PropertyGridImageChangedWeakEventManager>().ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(IPropertyGridImageProvider source, ICwWeakEventListener listener)
        {
            GetEventManager<PropertyGridImageChangedWeakEventManager>().ProtectedRemoveListener(source, listener);
        }

        protected override void StartListening(IPropertyGridImageProvider source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));

            source.PropertyGridImageChanged += ImageChanged;
        }

        protected override void StopListening(IPropertyGridImageProvider source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));

            source.PropertyGridImageChanged -= ImageChanged;
        }

        private void ImageChanged(object sender, EventArgs e)
        {
            DeliverEvent(sender, e ?? EventArgs.Empty);
        }
    }
}
