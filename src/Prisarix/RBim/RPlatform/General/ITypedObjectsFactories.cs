/*
 * Groups the typed element factories for spaces, ceilings and floors, ceilings, lighting fixtures,
 * electrical equipment, electrical systems and generic models; IRevitApplication.Factories returns
 * it. Each factory is its own property.
 */
using Prisarix.RBim.RPlatform.Types.Common;
using Prisarix.RBim.RPlatform.Types.Electricity;
using Prisarix.RBim.RPlatform.Types.Mechanical;

namespace Prisarix.RBim.RPlatform.General
{
    public interface ITypedObjectsFactories
    {
        ISpaceFactory SpaceFactory { get; }
        ICeilingAndFloorFactory CeilingAndFloorFactory { get; }
        ICeilingFactory CeilingFactory { get; }
        ILightingFixtureInstanceFactory LightingFixtureInstanceFactory { get; }
        IElectricalEquipmentInstanceFactory ElectricalEquipmentInstanceFactory { get; }
        
        IElectricalSystemFactory ElectricalSystemFactory { get;  }
        IGenericModelFactory GenericModelFactory { get; }
    }
}
