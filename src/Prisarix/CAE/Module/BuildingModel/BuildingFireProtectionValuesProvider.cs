using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Net;
using Prisarix.Extensions;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel;

public sealed class BuildingFireProtectionValuesProvider : ValueListConverterNonExclusive<object, string>
{
    private readonly IUgoTypes _ugoTypes = CwPlatform.ResolveNotNull<IUgoTypes>();
    private readonly IAcadNetFactory _netFactory = CwPlatform.ResolveNotNull<IAcadNetFactory>();

    protected override List<string> GetValues(object objects)
    {
        var net = _netFactory.NewNet();

        bool IsFloor(int typeId)
        {
            var type = _ugoTypes.GetTypeById(typeId);
            return typeof(IBuildingModelFloorContour).IsAssignableFrom(type);
        }

        net.Load(IsFloor);

        var fixedFireProtectionClasses = new List<string>
        {
            "I",
            "II",
            "III",
            "IV",
            "V"
        };
        var usedBuildingProtectionClasses = net.Nodes
                                               .OfType<IBuildingModelFloorContour>()
                                               .Select(floor => floor.BuildingFireProtectionClass)
                                               .ToList();
        // Union keeps first-seen order and removes repeats, so extra classes follow the fixed five
        // in sorted order. For example, used values {"III","IIa","IIa"} give I, II, III, IV, V,
        // IIa.
        usedBuildingProtectionClasses.InsertionSort();
        return [.. fixedFireProtectionClasses.Union(usedBuildingProtectionClasses!)];
    }
}
