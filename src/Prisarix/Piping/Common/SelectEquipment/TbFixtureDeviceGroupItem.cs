/*
 * Tree item for a device made of fittings that adds read-only pipe series and two calculated
 * diameters to the inherited AutoSelect and DbId properties. Each value is read from the group's
 * first device as a fixture node, and PropertyOrder 10 to 12 fixes their order in the property
 * list.
 */
using Prisarix.PipingDB;
using Prisarix.PipingDB.Localization;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Ifaces;
using static Prisarix.Piping.Common.Base.PropertyVisible.PropertyVisible;
using Prisarix.Reflection;
using Prisarix.Kit.Reflection;
using Prisarix.Platform;

namespace Prisarix.Piping.Common.SelectEquipment
{
    /// <summary>
    /// Устройство состоящее из фитингов.
    /// </summary>

    public sealed class TbFixtureDeviceGroupItem : TbCalcDeviceGroupItem
    {
        public TbFixtureDeviceGroupItem(DeviceGroup deviceGroup)
            : base(deviceGroup)
        {

        }

        IFixtureNode Fixture
        {
            // Looked up through GetFirstDevice each time a property is read; nothing is cached.
            get { return DeviceGroup.GetFirstDevice<IFixtureNode>(); }
        }

        [PropertyOrder(10)]
        [Property(Text = PipingDBLocalizationDictionary.СерияТрубопроводовОборудования, Category = PlatformPropertyCategories.Specific)]
        public string PipeSeries {get{ return Fixture.PipeSeries;}}

        [PropertyOrder(11)]
        [Property(Text = PipingCommonLocalizationDictionary.РассчитанныйУсловныйДиаметр1, Category = PlatformPropertyCategories.Specific)]
        public double CalculatedDiameter { get { return Fixture.CalculatedDiameter; } }

        [PropertyOrder(12)]
        [Property(Text = PipingCommonLocalizationDictionary.РассчитанныйУсловныйДиаметр2, Category = PlatformPropertyCategories.Specific)]
        public double CalculatedDiameter2
        {
            get { return Fixture.CalculatedDiameter2; }
        }
    }
}
