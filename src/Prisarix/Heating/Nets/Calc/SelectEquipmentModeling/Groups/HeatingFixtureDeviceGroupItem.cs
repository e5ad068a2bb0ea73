/*
 * Property-grid wrappers for device groups of heating fixtures. The calculated passage diameter is
 * read from the group's first IHeatingFixtureNode, and a sealed subclass for regulation fixtures
 * changes only the device visibility rule.
 */
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.Groups.PropertyVisible;
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.IFaces;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.SelectEquipment;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.Groups;

public class HeatingFixtureDeviceGroupItem : TbDeviceGroupItem, IHeatingFixtureDeviceGroupItem
{
    public HeatingFixtureDeviceGroupItem( DeviceGroup deviceGroup ) : base( deviceGroup )
    {
    }
    
    #region Расчетные параметры

    public IHeatingFixtureNode Fixture => DeviceGroup.GetFirstDevice<IHeatingFixtureNode>();

    /// <summary>
    /// Read-only since there is no setter; shown only when the auto-select filter allows, and
    /// reflects the first fixture only.
    /// </summary>
    [Property( Text = PipingCommonLocalizationDictionary.РасчетныйДиаметрПроходаМм,
        Category = PlatformLocalizationDictionary.Параметры )]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.HeatingFixtureDeviceGroupItemFixtureIsAutoSelect))]
    public double CalculatedDiameter => Fixture.CalculatedDiameter;

    #endregion
}

public sealed class HeatingRegulationFixtureDeviceGroupItem : HeatingFixtureDeviceGroupItem
{
    public HeatingRegulationFixtureDeviceGroupItem( DeviceGroup deviceGroup ) : base( deviceGroup )
    {
    }

    /// <summary>
    /// Always true, replacing the base class's visibility decision for regulation fixture groups.
    /// </summary>
    protected override bool IsDeviceVisible()
    {
        return true;
    }
}
