/*
 * A tree item that mirrors an IAcadObject and, recursively, the objects in its ContentList. Build
 * runs a nested factory that creates a container for each object depth-first and adds the child
 * containers. Each container registers listeners for the object's property changes, content list
 * changes and, where offered, property-grid image changes. ReceiveWeakEvent routes these
 * notifications by manager type: a content change rebuilds all children, and property changes
 * refresh the text, image or text colour.
 */
namespace Prisarix.CAE.GUI.TreeAcadObject
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using Platform.WeakEventManager;
    using Studio.Tree;
    using Acad;

    public class ItemContainerAT : ItemContainer, ICwWeakEventListener
    {
        /// <summary>
        /// Since the constructor is private, this is the only way to create these containers.
        /// </summary>
        public static ItemContainer Build(IAcadObject obj)
        {
            return AcadObjectTreeItemFactory.Create(obj);
        }

        private ItemContainerAT(IAcadObject acadObject)
        {
            ContainerOwner = acadObject;
            // These registrations deliver notifications to ReceiveWeakEvent with the matching
            // manager type.
            CwPropertyChangedEventManager.AddListener(acadObject, this, string.Empty);
            CwCollectionChangedEventManager.AddListener(acadObject.ContentList, this);

            var imageProvider = acadObject as Kit.PropertyPage.IPropertyGridImageProvider;
            if (imageProvider != null)
                PropertyGridImageChangedWeakEventManager.AddListener(imageProvider, this);
        }

        #region AcadObjectTreeItemFactory

        private sealed class AcadObjectTreeItemFactory
        {
            /// <summary>
            /// For a root with two children, each having one child, this creates five containers.
            /// </summary>
            public static ItemContainer Create(IAcadObject obj)
            {
                var container = new ItemContainerAT(obj);

                foreach (var childObject in obj.ContentList)
                {
                    var childContainer = Create(childObject);
                    container.Children.Add(childContainer);
                }

                return container;
            }
        }

        #endregion

        /// <summary>
        /// Every recognised action causes a full rebuild. All child containers are dropped and new
        /// ones are built from the owner's current ContentList, with no attempt at incremental
        /// updates.
        /// </summary>
        private void NotifyCollectionChangedEventHandler(object a, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Reset:
                    {
                        try
                        {
                            // EndUpdate sits in finally so the children collection leaves update
                            // mode even if building a child throws.
                            Children.BeginUpdate();
                            Children.Clear();

                            if (ContainerOwner is IAcadObject ownerObj)
                            {
                                foreach (var rootAcadItem in ownerObj.ContentList)
                                    Children.Add(Build(rootAcadItem));
                            }
                        }
                        finally
                        {
                            Children.EndUpdate();
                        }
                        break;
                    }
                default:
                    // Any action value outside the five listed ones throws.
                    throw new ArgumentOutOfRangeException();

            }
        }

        /// <summary>
        /// Returns true only for the three registered managers. The argument casts rely on each
        /// manager sending its matching event-args type.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(CwCollectionChangedEventManager))
            {
                NotifyCollectionChangedEventHandler(sender, (NotifyCollectionChangedEventArgs)e);
                return true;
            }

            if (managerType == typeof(CwPropertyChangedEventManager))
            {
                NotifyPropertyChangedEventHandler(sender, (PropertyChangedEventArgs)e);
                return true;
            }

            if (managerType == typeof(PropertyGridImageChangedWeakEventManager))
            {
                OnPropertyGridImageChanged();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only TreeText, Image and TextColor trigger a refresh, and other property names are
        /// ignored.
        /// </summary>
        private void NotifyPropertyChangedEventHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == nameof(IItemContainerOwner.TreeText))
            {
                OnTextChanged();
            }

            else if (propertyChangedEventArgs.PropertyName == nameof(IItemContainerOwner.Image))
            {
                OnImagesChanged();
            }
            else if(propertyChangedEventArgs.PropertyName == nameof(IItem.TextColor))
            {
                OnTextColorChanged();
            }
        }
    }
}
