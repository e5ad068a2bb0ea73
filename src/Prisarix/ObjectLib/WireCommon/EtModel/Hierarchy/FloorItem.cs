/*
 * Tree node that groups rooms under one floor number, with a localized caption built from that
 * number and a floor image. When a removal leaves it empty, it removes itself from its parent
 * building, which can in turn make the building raise ChildrenEmpty.
 */
using System;
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy;

public sealed class FloorItem : ItemComposite
{
    #region CONSTRUCTOR

    public FloorItem(int floorIndex)
    {
        FloorIndex = floorIndex;

        // Name holds the index as text, such as "2", which ContourTreeBuilder uses to find an
        // existing floor.
        Name = floorIndex.ToString();
        Text = string.Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.FloorRoomCollectionName), floorIndex);

        IsCategorized = true;

        Children.CollectionChanged += OnChildrenCollectionChanged;
    }

    #endregion
    #region HANDLERS

    private void OnChildrenCollectionChanged(
        object? sender,
        ItemCollectionChangeEventArgs e)
    {
        // Only removals are handled here, unlike BuildingItem, which reacts to any change.
        if (e.Action != ItemCollectionChangeAction.Remove) 
            return;

        var children = Children;
        if (children != null && children.Count == 0)
        {
            Building?.Children.Remove(this);
        }
    }

    #endregion
    #region PROPERTIES

    public BuildingItem? Building => Parent as BuildingItem;

    public int FloorIndex { get; }

    #endregion

    #region STUDIO
    
    public override IEnumerable<Enum> Images => new List<Enum> { Db.Images.Floor };

    protected override IItemCollection<IItem> CreateItemCollection() => 
        new ItemCollection<ItemComposite>(this);
    
    #endregion
}
