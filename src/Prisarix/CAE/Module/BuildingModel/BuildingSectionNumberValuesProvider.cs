/*
 * Supplies the value list for a building section number property. It loads a net filtered to floor
 * contour types, reads BuildingSectionsNumber from each floor contour and returns the numbers
 * sorted. The list is built anew on every call and is not deduplicated, so it holds one entry per
 * floor contour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Net;
using Prisarix.Studio;
using Prisarix.Utils;
namespace Prisarix.CAE.Module.BuildingModel
{
    [UsedImplicitly]
    public sealed class BuildingSectionNumberValuesProvider : ValueListConverterNonExclusive<object, string>
    {
        private readonly IUgoTypes _ugoTypes;
        private readonly IAcadNetFactory _netFactory;

        public BuildingSectionNumberValuesProvider()
        {
            // Both services are resolved once from the platform container and reused on every
            // GetValues call.
            _ugoTypes = CwPlatform.ResolveNotNull<IUgoTypes>();
            _netFactory = CwPlatform.ResolveNotNull<IAcadNetFactory>();
        }

        protected override List<string> GetValues(object objects)
        {
            var net = _netFactory.NewNet();
            // Filter handed to Load: it returns true only for type ids whose type is assignable to
            // IBuildingModelFloorContour.
            bool Predicate(int typeId)
            {
                var type = _ugoTypes.GetTypeById(typeId);
                if (typeof(IBuildingModelFloorContour).IsAssignableFrom(type))
                {
                    return true;
                }

                return false;
            }
            net.Load(Predicate);
            var sectionNumbers = net.Nodes.OfType<IBuildingModelFloorContour>()
                .Select(floor => floor.BuildingSectionsNumber).ToList();
            // InsertionSort orders the list in place before it is returned.
            sectionNumbers.InsertionSort();
            return sectionNumbers;
        }
    }
}
