/*
 * Gathers the platform's typed element factories into one object. There is one instance each for
 * generic models, spaces, ceilings and floors, ceilings, lighting fixtures, electrical equipment
 * and electrical systems.
 */
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Types.Common;
using Prisarix.RBim.RPlatform.Types.Electricity;
using Prisarix.RBim.RPlatform.Types.Mechanical;

namespace Prisarix.RPlatform.Realization.General
{
    /// <summary>
    /// Each property is set once by its initializer when this object is created, and then returns
    /// that same factory instance on every read. There are seven factories in total.
    /// </summary>
    internal sealed class TypedObjectsFactories : ITypedObjectsFactories
    {
        /// <inheritdoc />
        public IGenericModelFactory GenericModelFactory { get; } = new Realization.Types.Common.GenericModelFactory();

        /// <inheritdoc />
        public ISpaceFactory SpaceFactory { get; } = new Realization.Types.Mechanical.SpaceFactory();

        /// <inheritdoc />
        public ICeilingAndFloorFactory CeilingAndFloorFactory { get; } = new Realization.Types.Mechanical.CeilingAndFloorFactory();

        /// <inheritdoc />
        public ICeilingFactory CeilingFactory { get; } = new Realization.Types.Mechanical.CeilingFactory();

        /// <inheritdoc />
        public ILightingFixtureInstanceFactory LightingFixtureInstanceFactory { get; } = new Realization.Types.Electricity.LightingFixtureInstanceFactory();

        /// <inheritdoc />
        public IElectricalEquipmentInstanceFactory ElectricalEquipmentInstanceFactory { get; } = new Realization.Types.Electricity.ElectricalEquipmentInstanceFactory();

        /// <inheritdoc />
        public IElectricalSystemFactory ElectricalSystemFactory { get; } = new Realization.Types.Electricity.ElectricalSystemFactory();
    }
}
