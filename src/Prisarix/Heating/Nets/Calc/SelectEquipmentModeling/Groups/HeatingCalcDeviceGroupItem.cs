/*
 * Exposes a device group of radiators to the property grid as two read-only values, section count
 * and project name. Both are read from the plan object behind the group's first
 * HeatingCalcDeviceSelectEquipment.
 */
using System;
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems;
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.Groups.PropertyVisible;
using Prisarix.Heating.DB.Localization;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.SelectEquipment;
using Prisarix.Reflection;
using Prisarix.Platform;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.Groups;

sealed class HeatingCalcDeviceGroupItem : TbDeviceGroupItem, IHeatingCalcDeviceGroupItem
{
    public HeatingCalcDeviceGroupItem( DeviceGroup deviceGroup )
        : base( deviceGroup )
    {
    }

    #region Свойства

    /// <summary>
    /// Shown only when the section-radiator filter allows it, and taken from the first device
    /// alone, so other devices in the group are not consulted.
    /// </summary>
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.HeatingCalcDeviceGroupItemIsSectionRadiator))]
    [Prisarix.Reflection.Property( Text = HtDbLocalizationDictionary.ЧислоСекций, Category = PlatformLocalizationDictionary.Параметры, ReadOnly = true )]
    public int SectionCount => RealDevice.SectionCount;

    [Prisarix.Reflection.Property( Text = HtDbLocalizationDictionary.НомерПроекта, Category = PlatformLocalizationDictionary.Параметры, ReadOnly = true )]
    public string ProjectName => ((IHeatingReDrawableDevice)RealDevice).ProjectName;
#endregion

    /// <summary>
    /// Throws NullReferenceException when the first device's plan object is not a Radiator, so both
    /// properties above fail for such groups rather than returning a default.
    /// </summary>
    public IRadiator RealDevice => DeviceGroup.GetFirstDevice<HeatingCalcDeviceSelectEquipment>().ObjectOnPlan as Radiator ?? throw new NullReferenceException();
}
