/*
 * Immutable pairing of a building model object with its drawing object; nulls are accepted here,
 * and EvosProductInstancePublisher later rejects a drawing object that is not an AcadObject.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;

namespace Prisarix.CAE.Evos.Models
{
    public sealed class EvosExportableObject
    {
        public EvosExportableObject(IBuildingModelObject buildingModelObject, IAcadObject acadObject)
        {
            BuildingModelObject = buildingModelObject;
            AcadObject = acadObject;
        }

        public IBuildingModelObject BuildingModelObject { get; }

        public IAcadObject AcadObject { get; }
    }
}
