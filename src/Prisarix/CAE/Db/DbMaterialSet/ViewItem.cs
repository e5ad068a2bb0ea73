/*
 * Wraps another tree item and forwards its text, category, description, images, change events,
 * property-grid image and OnFree to that child. Category, CategoryChanged and PropertyChanged cast
 * the child without a check, so a child lacking ICategoryProvider or INotifyPropertyChanged throws
 * InvalidCastException when they are used. The property-grid image members tolerate a child
 * without IPropertyGridImageProvider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Db.DbMaterialSet
{
    public class ViewItem : Item, ICategoryProvider, INotifyPropertyChanged, IPropertyGridImageProvider
    {        
        [Reflection.SubProperty(IsReadOnly = true)]
        public IItem Child { get; }

        /// <summary>
        /// Child is set once and never null-checked, and every forwarding member dereferences it.
        /// </summary>
        public ViewItem(IItem child)
        {
            Child = child;
        }

        public override string Text => Child.Text;

        public override string Category => ((ICategoryProvider)Child).Category;

        public override string Description => Child.Description;

        public override IEnumerable<Enum> Images => Child.Images;

        /// <summary>
        /// Handlers are attached to the child's own event and not stored here, so unsubscribing
        /// through the wrapper reaches that same child instance.
        /// </summary>
        event EventHandler ICategoryProvider.CategoryChanged
        {
            add => ((ICategoryProvider)Child).CategoryChanged += value;
            remove => ((ICategoryProvider)Child).CategoryChanged -= value;
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add => ((INotifyPropertyChanged)Child).PropertyChanged += value;
            remove => ((INotifyPropertyChanged)Child).PropertyChanged -= value;
        }       

        /// <summary>
        /// Freeing the wrapper frees the child too, and the base OnFree is not called.
        /// </summary>
        public override void OnFree()
        {
            Child.OnFree();
        }

        /// <summary>
        /// Recomputed by a type test on every access; it is null when the child provides no
        /// property-grid image.
        /// </summary>
        private IPropertyGridImageProvider ChildPropertyGridImageProvider => Child as IPropertyGridImageProvider;

        IImageSource IPropertyGridImageProvider.PropertyGridImage => ChildPropertyGridImageProvider?.PropertyGridImage;

        event EventHandler IPropertyGridImageProvider.PropertyGridImageChanged
        {
            add
            {
                // Without a provider the subscription is silently dropped, and PropertyGridImage
                // stays null.
                if (ChildPropertyGridImageProvider != null)
                {
                    ChildPropertyGridImageProvider.PropertyGridImageChanged += value;
                }
            }
            remove
            {
                if (ChildPropertyGridImageProvider != null)
                {
                    ChildPropertyGridImageProvider.PropertyGridImageChanged -= value;
                }
            }
        }
    }
}
