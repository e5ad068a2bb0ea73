using Prisarix.CAE.Module.BuildingModel.IFaces;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.Calc
{
    /// <summary>
    /// Все приборы отопления должны учавствовать в расчетах тепло гидравлического режима
    /// (входить в состав отопительных контуров)
    /// </summary>
    internal class NetworksAllObjectsReachableCheck : IHeatingCalcNetworksCheck
    {
        /// <summary>
        /// Collects every model object that any calculated network reaches; an empty network list
        /// makes every heating device in the building count as unreachable.
        /// </summary>
        public HeatingCalcNetworksCheckResult Check(List<IHeatingCalcNetwork> heatingCalcNetworks, IBuildingModelBuilding buildingModel)
        {
            List<IHeatingCalcModelObject> reachableObjects = heatingCalcNetworks.SelectMany(calcNetwork => calcNetwork.ModelObjects).ToList();

            if (IsExistUnreachableHeatingDevice(buildingModel, reachableObjects))
            {
                // On failure the result lists the objects that are reachable, not the heating
                // devices that are missing from every network.
                List<IBuildingModelObject> badObj = new List<IBuildingModelObject>(reachableObjects.Select(x => x.ModelObject));
                return new HeatingCalcNetworksCheckResult(this, false, badObj);
            }

            return new HeatingCalcNetworksCheckResult(this, true, new List<IBuildingModelObject>());
        }

        public string ErrorMessage => HtNetsLocalizationDictionary.НеВсеПриборыОтопленияУчавствуютВРасчетах_.GetLocalizedString();

        /// <summary>
        /// Non-critical: this check reports a failed result but does not set HasCriticalErrors on
        /// any network.
        /// </summary>
        public bool Critical => false;

        /// <summary>Проверяет что все приборы отопления в модели доступны для отопительных контуров</summary>
        /// <param name="building"><see cref="IBuildingModelBuilding"/></param>
        /// <param name="reachableObjects">Объекты доступные для расчета</param>
        /// <returns>true, если есть <see cref="IHeatingDeviceModelObject"/> не доступные для расчетов</returns>
        private static bool IsExistUnreachableHeatingDevice(IBuildingModelBuilding building, IEnumerable<IHeatingCalcModelObject> reachableObjects)
        {
            // A hash set keeps the membership test constant-time per device, so the check stays
            // linear in the building's object count.
            var buildingModelObjects = new HashSet<IBuildingModelObject>(reachableObjects.Select(obj => obj.ModelObject));
            // Only IHeatingDeviceModelObject instances are tested; other unconnected building
            // objects never fail this check.
            return building.AllObjects.OfType<IHeatingDeviceModelObject>().Any(d => !buildingModelObjects.Contains(d));
        }
    }
}
