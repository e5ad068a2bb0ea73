/*
 * Builds the list of building section values for a non-exclusive value list converter. A new net
 * from the factory is loaded with only the nodes whose type id maps to a floor contour type. The
 * section of each loaded floor is taken, and the list is sorted in place before it is returned.
 * The two services are resolved once in the constructor and reused on every call.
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
    public sealed class BuildingSectionValuesProvider : ValueListConverterNonExclusive<object, string>
    {
        private readonly IUgoTypes _ugoTypes;
        private readonly IAcadNetFactory _netFactory;

        public BuildingSectionValuesProvider()
        {
            _ugoTypes = CwPlatform.ResolveNotNull<IUgoTypes>();
            _netFactory = CwPlatform.ResolveNotNull<IAcadNetFactory>();
        }

        /// <summary>
        /// Same loading as the section number provider, but it collects the section name of each
        /// floor. Duplicates and null names are passed on to the sort unchanged.
        /// </summary>
        protected override List<string> GetValues(object objects)
        {
            var net = _netFactory.NewNet();
            bool Predicate(int typeId)
            {
                var type = _ugoTypes.GetTypeById(typeId);
                // IsAssignableFrom also accepts types that derive from or implement the floor
                // contour interface, not only that exact type.
                if (typeof(IBuildingModelFloorContour).IsAssignableFrom(type))
                {
                    return true;
                }

                return false;
            }
            net.Load(Predicate);
            var sectionNumbers = net.Nodes.OfType<IBuildingModelFloorContour>()
                .Select(floor => floor.BuildingSection).ToList();
            
            sectionNumbers.InsertionSort();
            
            return sectionNumbers;
        }
    }
}
