/*
 * Represents one building in the tree as a composite whose children are floor items. It takes its
 * name and caption from the building index. After any change to its children that leaves it with
 * no floors, it raises ChildrenEmpty so the owning model can drop it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.Et
{
    internal class BuildingItem : ItemComposite
    {
        public int BuildingIndex { get; } = -1;

        public BuildingItem(int buildingIndex)
        {
            BuildingIndex = buildingIndex;
            Name = buildingIndex.ToString();
            // The localized caption is used as a format string with the index as its first
            // argument; for index 3, Name becomes "3" and the caption is filled in with 3.
            Text = string.Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.BuildingCaption), buildingIndex);
            Children.CollectionChanged += OnChildrenCollectionChanged;
        }

        private void OnChildrenCollectionChanged(object? sender, ItemCollectionChangeEventArgs e)
        {
            // The count is checked after every kind of change, so a clear or the removal of the
            // last floor raises the event, while an add never does.
            if (Children.Count == 0)
            {
                OnChildrenEmpty();
            }
        }

        private void OnChildrenEmpty()
        {
            ChildrenEmpty?.Invoke(this, EventArgs.Empty);
        }

        [SuppressMessage("ReSharper", "CommentTypo")]
        protected override IItemCollection<IItem> CreateItemCollection()
        {
            return new ItemCollection<FloorItem>(this);
        }

        /// <summary>
        /// This is null whenever Children is not an ItemCollection&lt;FloorItem&gt;.
        /// </summary>
        public ItemCollection<FloorItem>? Floors => Children as ItemCollection<FloorItem>;

        public override IEnumerable<Enum>? Images => new List<Enum> {CAE.Images.Building};

        public event EventHandler? ChildrenEmpty;
    }
}
