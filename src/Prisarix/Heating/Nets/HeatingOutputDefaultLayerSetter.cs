/*
 * Gives a newly set up HeatingOutput the layer of the first return system that the water system
 * service reports. When there is no return system, the object's layer is left as it was. A null
 * service is rejected at construction.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Utils;
using System.Linq;

namespace Prisarix.Heating.Nets;

[Component]
sealed class HeatingOutputDefaultLayerSetter : IDefaultDataSetterT<HeatingOutput>
{
  readonly IWaterSystemService _waterSystemService;

  public HeatingOutputDefaultLayerSetter(IWaterSystemService waterSystemService)
  {
    Guard.ThrowIf.Argument.IsNull(waterSystemService, nameof(waterSystemService));

    _waterSystemService = waterSystemService;
  }

  public void SetupObject(HeatingOutput objToSetup)
  {
    IWsSystemBaseSettings? returnSystem = _waterSystemService.GetReturnSystems().FirstOrDefault();

    if (returnSystem is not null)
      _waterSystemService.SetLayerForObject(objToSetup, returnSystem.Id);
  }
}
