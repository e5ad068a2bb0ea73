/*
 * Tree node that groups floors under one building number, with a localized caption built from that
 * number and a building image. Whenever a change leaves its children empty it raises
 * ChildrenEmpty, so an owner can drop the building once its last floor is gone.
 */
using System;
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy;

public sealed class BuildingItem : ItemComposite
{
    #region CONSTRUCTOR

    public BuildingItem(int buildingIndex)
    {
        BuildingIndex = buildingIndex;
        
        // Name is the plain index (3 becomes "3"), and Text puts the index into the localized
        // format string.
        Name = buildingIndex.ToString();
        Text = string.Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.BuildingRoomCollectionName), buildingIndex);
        
        IsCategorized = true;

        Children.CollectionChanged += OnChildrenCollectionChanged;
    }

    #endregion
    #region HANDLERS

    private void OnChildrenCollectionChanged(
        object? sender,
        ItemCollectionChangeEventArgs e)
    {
        // This is checked after every kind of change, not only removals, so any action that leaves
        // the collection empty raises the event.
        if (Children.Count == 0)
        {
            OnChildrenEmpty();
        }
    }

    #endregion
    #region EVENTS

    private void OnChildrenEmpty()
    {
        ChildrenEmpty?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler ChildrenEmpty;

    #endregion
    #region PROPERTIES

    public int BuildingIndex { get; }

    #endregion

    #region STUDIO
    
    public override IEnumerable<Enum> Images => new List<Enum> { Db.Images.Building };

    protected override IItemCollection<IItem> CreateItemCollection() => 
        new ItemCollection<ItemComposite>(this);
    
    #endregion
}
