/*
 * Represents one floor in the tree: a composite whose children are room items, captioned with its
 * number through a localized format string. The floor watches its own child collection, and once a
 * removal leaves it with no rooms, it takes itself out of the parent building's floor list. Empty
 * floors therefore drop out of the tree as rooms move elsewhere.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.Et
{
    /// <summary>
    /// Описывает этаж
    /// </summary>
    // ReSharper disable once InconsistentNaming
    internal class FloorItem : ItemComposite
    {
        /// <summary>Конструктор</summary>
        public FloorItem(int floorIndex)
        {
            FloorIndex = floorIndex;
            // Name holds the bare number, while Text puts it into the localized floor caption; for
            // index 3, Name is "3".
            Name = floorIndex.ToString();
            Text = string.Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.HierarchyFloor), floorIndex);
            Children.CollectionChanged += OnChildrenCollectionChanged;
        }

        #region Методы

        private void OnChildrenCollectionChanged(object? sender, ItemCollectionChangeEventArgs e)
        {
            // Only removals count here; adding a room, or removing one while others remain, leaves
            // the floor in place.
            if (e.Action == ItemCollectionChangeAction.Remove &&
                Rooms.Count == 0)
                Building.Floors.Remove(this);
        }
        /// <inheritdoc />
        protected override IItemCollection<IItem> CreateItemCollection() => new ItemCollection<RoomContourItem>(this);

        #endregion

        #region Свойства

        /// <summary>Родительский элемент</summary>
        public BuildingItem? Building => Parent as BuildingItem;

        /// <summary>Дочерние элементы</summary>
        public ItemCollection<RoomContourItem> Rooms => Children as ItemCollection<RoomContourItem>;

        /// <summary>Этаж</summary>
        public int FloorIndex { get; }

        /// <inheritdoc />
        public override IEnumerable<Enum> Images => new List<Enum> {ObjectLib.WireCommon.Db.Images.Floor};

        #endregion
    }
}
