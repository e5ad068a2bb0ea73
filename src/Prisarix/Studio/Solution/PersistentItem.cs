using System;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Solution
{
    /// <summary>
    /// A file-kept item of a given item type (a workspace, a project) that carries an object of its
    /// own: the custom data that the item type gives it and that is written with the file.
    /// </summary>
    /// <typeparam name="T">Type of the carried object.</typeparam>
    public class PersistentItem<T> : Tree.PersistentItem, IObjectProvider<T> where T : class
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="itemType">Тип элемента.</param>
        public PersistentItem(IItemType itemType)
        {
            ItemType = itemType;
        }

        /// <summary>
        /// Тип элемента.
        /// </summary>
        public IItemType ItemType { get; }

        /// <summary>
        /// The carried object; null when the item has none.
        /// </summary>
        public T Object { get; set; }

        /// <summary>
        /// Makes a new, empty item with a new object of its type's class (a new project gets its project object, which
        /// the workspace requires before it saves and adds the project): made by the creator that the type's attribute
        /// names, else by the class's parameterless constructor. An item that already has its object, or whose type
        /// names no class (the workspace), keeps what it has.
        /// </summary>
        public override void Create()
        {
            if (Object == null && ItemType is ItemType { Object: not null } type)
            {
                Object = (T)(type.Attribute?.Creator is { } creator
                    ? ((IObjectCreator)Activator.CreateInstance(creator)).Create()
                    : Activator.CreateInstance(type.Object));
            }

            base.Create();
        }
    }
}
