/*
 * Wraps CadLibExportSettings as a tree item. Its item type lists one property per floor of the
 * settings' BIM model, followed by the properties reflected from CadLibExportSettings. The
 * constructor rejects null settings and stores them as both container and Object, then builds the
 * item type once. The save and update hooks do nothing.
 */
using CadLibTools.BimModel;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CadLibTools.CadLibSettings
{
    public sealed class CadLibExportSettingsViewModel : ItemComposite, IItemObject, ICategoryProvider, INotifyPropertyChanged
    {
        private readonly CadLibExportSettings _container;
        public IItemType ItemType { get; } = new CadLibFloorsHelperItemType();
        public CadLibExportSettingsViewModel(CadLibExportSettings settings)
        {
            Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));

            _container = settings;
            Object = settings;
            BuildItemType();
        }
        public void SaveObject(object objectToSave) { }
        public void StopUpdate() { }
        public void BeginUpdate() { }

        public object Object { get; }

        private void BuildItemType()
        {
            var cadLibSettingsItemType = ItemTypeBuilder.GetItemType(typeof(CadLibExportSettings));
            // Floor properties are numbered from 2 in the order the floors dictionary enumerates
            // its values; for example, three floors get orders 2, 3 and 4.
            int order = 2;
            foreach (var floor in _container.BimModel.Floors.Values)
            {
                ItemType.ItemPropertes.Add(new CadLibSettingsItemProperty(floor) { PropertyOrder = order });
                order++;
            }
            // Reflected settings properties are appended after all floor entries.
            ItemType.ItemPropertes.AddRange(cadLibSettingsItemType.ItemPropertes);
        }
    }
    /// <summary>
    /// A named item type with an empty, mutable property list and no editor; each view model
    /// creates its own instance and fills it.
    /// </summary>
    internal class CadLibFloorsHelperItemType : ItemType
    {

        public override List<IItemProperty> ItemPropertes { get; } = new List<IItemProperty>();
        public CadLibFloorsHelperItemType() : base()
        {
            Name = "CadLibFloorsHelperItemType";
        }
        public override object Editor { get => null; set { } }
        public override Type Type => typeof(CadLibExportSettingsViewModel);
    }
}
