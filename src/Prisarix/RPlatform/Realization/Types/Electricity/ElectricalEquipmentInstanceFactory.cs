using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Types.Electricity;
using Prisarix.RPlatform.Realization.General;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Guard;

namespace Prisarix.RPlatform.Realization.Types.Electricity
{
    /// <summary>
    ///     Предоставляет реализацию фабрики для создания экземпляров электротехнического оборудования <see cref="IElectricalEquipmentInstance"/>.
    /// </summary>
    internal sealed class ElectricalEquipmentInstanceFactory : IElectricalEquipmentInstanceFactory
    {
        /// <summary>
        ///     Возвращает признак соответствия <paramref name="revitElement"/>
        ///     с объектом свойства <see cref="FamilyInstance"/>.
        /// </summary>
        /// <param name="revitElement">Элемент.</param>
        public bool IsSuitable(IRevitElement revitElement)
        {
            // There is no null guard here, so a null argument throws NullReferenceException; the
            // test also requires the MEP model to be electrical equipment.
            return ((RevitElement)revitElement).Element is FamilyInstance familyInstance && familyInstance.MEPModel is ElectricalEquipment;
        }

        /// <summary>
        ///     Возвращает <see cref="IElectricalEquipmentInstance"/>.
        /// </summary>
        /// <param name="revitElement">Элемент свойства <see cref="FamilyInstance"/>.</param>
        public IElectricalEquipmentInstance Create(IRevitElement revitElement)
        {
            ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

            // Any element that is not a FamilyInstance makes the cast throw, so callers should
            // call IsSuitable first.
            return new ElectricalEquipmentInstance((FamilyInstance)((RevitElement)revitElement).Element);
        }
    }
}
