/*
 * Supplies the construction-method choices: three fixed localized entries, then any other methods
 * already set on floor contours in the drawing, in sorted order. Each call builds and loads a new
 * net that holds only floor-contour types, so the list matches the drawing at that moment.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Net;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel;

public sealed class BuildingConstructionMethodValuesProvider : ValueListConverterNonExclusive<object, string>
{
    private readonly IUgoTypes      _ugoTypes   = CwPlatform.ResolveNotNull<IUgoTypes>();
    private readonly IAcadNetFactory _netFactory = CwPlatform.ResolveNotNull<IAcadNetFactory>();

    protected override List<string> GetValues(object objects)
    {
        var net = _netFactory.NewNet();
        bool IsFloor(int typeId)
        {
            var type = _ugoTypes.GetTypeById(typeId);
            if (typeof(IBuildingModelFloorContour).IsAssignableFrom(type)) return true;
            return false;
        }

        // The filter keeps only type ids whose type implements IBuildingModelFloorContour, so the
        // OfType below sees only floors.
        net.Load(IsFloor);

        List<string> fixedBuildingConstructionMethods =
        [
            CaeProjectLocalizationDictionary.НовоеСтроительство.GetLocalizedString(),
            CaeProjectLocalizationDictionary.Ремонт.GetLocalizedString(),
            CaeProjectLocalizationDictionary.Реконструкция.GetLocalizedString()
        ];
        var usedBuildingConstructionMethods = net.Nodes
                                                 .OfType<IBuildingModelFloorContour>()
                                                 .Select(floor => floor.BuildingConstructionMethod)
                                                 .ToList();

        usedBuildingConstructionMethods.InsertionSort();
        // Sorting happens before Union, which keeps first-seen order and drops duplicates. The
        // fixed three therefore lead, and a floor value equal to one of them adds nothing.
        return [.. fixedBuildingConstructionMethods.Union(usedBuildingConstructionMethods)];
    }
}
