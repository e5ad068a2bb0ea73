/*
 * Reports the heating module's UGO type ids by appending, in a fixed order, what GetFromType
 * yields for Device, HeatingInOut, ElementModelDwgView and AcadOpeningKit, with no removal of
 * duplicates.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Module;
using Prisarix.CAE.Objects.Opening;
using Prisarix.Utils;
using System.Collections.Generic;
using Prisarix.Acad.BuildingModel.ModelObjectsViews;

namespace Prisarix.Heating.Nets;

[Component]
public sealed class UgoTypesHeatingProvider : UgoTypesProvider
{
  public override IReadOnlyList<int> GetTypeList()
  {
    List<int> ret = new ();

    ret.AddRange(GetFromType<Device, Device>());
    ret.AddRange(GetFromType<HeatingInOut, HeatingInOut>());
    ret.AddRange(GetFromType<ElementModelDwgView, ElementModelDwgView>());
    ret.AddRange(GetFromType<AcadOpeningKit, AcadOpeningKit>());

    return ret;
  }
}
