/*
 * Presents a data object as a tree item showing its text followed by a count and a unit. The text
 * is rebuilt whenever the count is set and whenever the data object reports a text change. Changes
 * reach the item through weak listeners on the data object, and category changes are passed on.
 * Each item also builds its own item type, which lists the properties it exposes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Data.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Wpf.WeekEventManagers;

namespace Prisarix.Data;

[CategoryOrders(PlatformLocalizationDictionary.Категория, 0)]
internal class SpecExtraEquipObjectItem : Item, IItemObject, ICwWeakEventListener
{
    private int _count = 1;
    private readonly IItemType _itemType;

    /// <summary>
    /// Returns true for any property-changed event, even when the name is not Text. An event of
    /// that manager that is not a PropertyChangedEventArgs falls through to the category check.
    /// </summary>
    public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
    {
        if (managerType == typeof(CwPropertyChangedEventManager))
            if (e is PropertyChangedEventArgs eventArgs)
            {
                if (eventArgs.PropertyName == nameof(Text)) DataObjectTextChanged();

                return true;
            }

        if (managerType == typeof(CategoryChangedWeakEventManager))
        {
            DataObjectCategoryChanged();
            return true;
        }

        return false;
    }


    public SpecExtraEquipObjectItem(IDataObject dataObject)
    {
        DataObject = dataObject;
        Name = DataObject.Name;
          
        // The text listener is registered before the first SetText, so the displayed text follows
        // later changes to the data object's text.
        CwPropertyChangedEventManager.AddListener(DataObject, this, nameof(IDataObject.Text));
        SetText();
        CategoryChangedWeakEventManager.AddListener(DataObject, this);

        // Created last because the item type reads DataObject through this item and walks its data
        // fields.
        _itemType = new SpecExtraEquipObjectItemType(this);
    }


    private void DataObjectCategoryChanged()
    {
        OnCategoryChanged();
    }

    private void SetText()
    {
        var itemObject = ((IItemObject)DataObject).Object as ISpecEquipCountProvider;
        // The unit defaults to the localized Шт entry and is replaced by CountType when the
        // wrapped object supplies one.
        var count = DataBaseLocalizationDictionary.Шт.GetLocalizedString<DataBaseLocalizationDictionary>();
        if (itemObject != null) count = itemObject.CountType;

        // For example, text "Pump", Count 2 and CountType "m" give "Pump (2m)", with no space
        // between the number and the unit.
        Text = $"{DataObject.Text} ({Count}{count})";
    }

    private void DataObjectTextChanged()
    {
        SetText();
    }

    public IDataObject DataObject { get; }

    public int Count
    {
        // Negative values are clamped to 0 on read. The setter below never stores one, and _count
        // starts at 1.
        get => _count >= 0 ? _count : 0;
        set
        {
            // A negative value is ignored, so the previous count and text stay in place.
            if (value < 0)
                return;
            _count = value;
            SetText();
        }
    }

    public override string Category => DataObject.Category;
    public override string Description => DataObject.Description;

    public override IEnumerable<Enum> Images => new List<Enum>
            {
                Platform.Images.Оборудование
            };

    IItemType IItemObject.ItemType => _itemType;

    void IItemObject.SaveObject(object objectToSave)
    {
    }

    object IItemObject.Object => ((IItemObject)DataObject)?.Object;

    void IItemObject.StopUpdate()
    {
    }

    void IItemObject.BeginUpdate()
    {
    }
}
