using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Guard;
using Prisarix.RBim.RPlatform.Types.Electricity;
using Prisarix.RPlatform.Realization.General;

namespace Prisarix.RPlatform.Realization.Types.Electricity
{
    /// <summary>
    ///     Предоставляет реализацию экземпляра электротехнического оборудования.
    /// </summary>
    internal sealed class ElectricalEquipmentInstance : RevitFamilyInstance, IElectricalEquipmentInstance
    {
        private readonly ElectricalEquipment _electricalEquipment;

        /// <summary>
        ///     Создаёт экземпляр класса <see cref="ElectricalEquipmentInstance" />.
        /// </summary>
        /// <param name="element">Экземпляр семейства.</param>
        public ElectricalEquipmentInstance(FamilyInstance element) : base(element)
        {
            ThrowIf.Argument.IsNull(element, nameof(element));

            _electricalEquipment = (ElectricalEquipment)element.MEPModel;
        }

        /// <summary>
        ///     Возвращает коллекцию назначенных систем устройства.
        /// </summary>
        public IEnumerable<IElectricalSystem> AssignedElectricalSystems => ConvertSet(_electricalEquipment.AssignedElectricalSystems);

        /// <summary>
        ///     Возвращает коллекцию назначенных систем питания.
        /// </summary>
        public IEnumerable<IElectricalSystem> PowerAssignedElectricalSystems => AssignedElectricalSystems.Where(s => s.IsPower);

        /// <summary>
        ///     Возвращает коллекцию электрических систем устройства.
        /// </summary>
        public IEnumerable<IElectricalSystem> ElectricalSystems => ConvertSet(_electricalEquipment.ElectricalSystems);

        /// <summary>
        ///     Возвращает коллекцию электрических систем питания.
        /// </summary>
        public IEnumerable<IElectricalSystem> PowerElectricalSystems => ElectricalSystems.Where(s => s.IsPower);

        /// <summary>
        ///     Возвращает коллекцию электрических систем снабжения.
        /// </summary>
        public IEnumerable<IElectricalSystem> SupplyElectricalSystems
        {
            get
            {
                var assignedElectricalSystemsIds = AssignedElectricalSystems.Select(s => s.UniqueId);
                // The supply systems are the ones this equipment belongs to, minus those assigned
                // to it, matched by UniqueId; the id sequence is enumerated again for each system.
                return ElectricalSystems.Where(s => !assignedElectricalSystemsIds.Contains(s.UniqueId));
            }
        }

        private static IEnumerable<IElectricalSystem> ConvertSet(ElectricalSystemSet systemSet)
        {
            // A null set gives an empty sequence, and the result is evaluated lazily, so new
            // wrappers are created on every enumeration.
            var result = systemSet?.OfType<Autodesk.Revit.DB.Electrical.ElectricalSystem>().Select(s => new ElectricalSystem(s));
            return result ?? Enumerable.Empty<IElectricalSystem>();
        }
    }
}
