/*
 * Implements a critical network check. Every failing network is flagged with critical errors, and
 * the failing result lists the reachable objects of all networks, not only the failing ones.
 */
using Prisarix.CAE.Module.BuildingModel.IFaces;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.Calc
{
    /// <summary>
    /// Сети корректны. Нет сетей без объектов или без колец.
    /// </summary>
    internal class NetworksValidCheck : IHeatingCalcNetworksCheck
    {
        public HeatingCalcNetworksCheckResult Check(List<IHeatingCalcNetwork> heatingCalcNetworks, IBuildingModelBuilding buildingModelbuildingModel)
        {
            List<IHeatingCalcNetwork> invalidNetworks = heatingCalcNetworks.Where(calcNet => !calcNet.ModelObjects.Any() || !calcNet.Rings.Any()).ToList();
            if (invalidNetworks.Any())
            {
                // The flag is set on the network objects themselves, so callers see the error
                // state on each failed network after Check returns.
                invalidNetworks.ForEach(invNet => invNet.HasCriticalErrors = true);
                IEnumerable<IBuildingModelObject> reachableObjects = heatingCalcNetworks.SelectMany(calcNetwork => calcNetwork.ReachableObjects);
                return new HeatingCalcNetworksCheckResult(this, false, reachableObjects.ToList());
            }
            // A passing result carries an empty object list.
            return new HeatingCalcNetworksCheckResult(this, true, new List<IBuildingModelObject>());
        }

        public string ErrorMessage => HtNetsLocalizationDictionary.СистемаПостроенаНекорректно_ОткорректируйтеМодельНаПоэтажныхПланахПередПроведениемРасчетов.GetLocalizedString();

        /// <summary>
        /// True here, unlike NetworksAllObjectsReachableCheck, whose Critical is false.
        /// </summary>
        public bool Critical => true;
    }
}
