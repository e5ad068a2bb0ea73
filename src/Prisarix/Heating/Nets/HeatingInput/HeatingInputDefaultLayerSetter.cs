/*
 * A component that sets defaults on HeatingInput objects by putting each one on the layer of the
 * first feed system the water system service returns. When the service returns no feed system, the
 * object is left unchanged. The service must be supplied at construction and cannot be null.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Common.Guard;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Utils;
using System.Linq;

namespace Prisarix.Heating.Nets.HeatingInput;

[Component]
sealed class HeatingInputDefaultLayerSetter : IDefaultDataSetterT<HeatingInput>
{
    private readonly IWaterSystemService _waterSystemService;

    public HeatingInputDefaultLayerSetter(IWaterSystemService waterSystemService)
    {
        Guard.ThrowIf.Argument.IsNull(waterSystemService, nameof(waterSystemService));

        _waterSystemService = waterSystemService;
    }

    public void SetupObject(HeatingInput objToSetup)
    {
        IWsSystemBaseSettings feadSystem = _waterSystemService.GetFeadSystems()
            .FirstOrDefault();

        if (feadSystem != null)
        {
            _waterSystemService.SetLayerForObject(objToSetup, feadSystem.Id);
        }
    }
}
