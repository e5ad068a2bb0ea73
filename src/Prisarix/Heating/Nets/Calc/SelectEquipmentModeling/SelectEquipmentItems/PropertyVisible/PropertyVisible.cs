/*
 * Visibility filter that shows a property only when the regulation fixture equipment has a model
 * object and that object has a database fixture; the equipment must be non-null at construction.
 */
using Prisarix.Common.Guard;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.SelectEquipment;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems.PropertyVisible;

public class PropertyVisible
{
    public sealed class RegulationFixtureModelObjectHasDbFixture : IFilterPropertyProvider
    {
        private readonly IHeatingCalcRegulationFixtureSelectEquipment _equipment;

        public RegulationFixtureModelObjectHasDbFixture( IHeatingCalcRegulationFixtureSelectEquipment equipment )
        {
            ThrowIf.Argument.IsNull( equipment, nameof( equipment ) );
            _equipment = equipment;
        }

        public bool Visible => _equipment.RegulationFixtureModelObject?.DbFixture is not null;
    }
}
