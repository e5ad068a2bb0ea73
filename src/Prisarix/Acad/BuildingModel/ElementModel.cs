/*
 * Element model that adds the IsWhSwapped and ExcludeFromExternalExport flags to ElementModelBase,
 * whose constructor receives the owner and view creator unchanged.
 */
using Prisarix.Acad.BuildingModel.ModelObjects;
using Prisarix.Studio.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.BuildingModel
{
    public class ElementModel : ElementModelBase
    {
        public ElementModel(IAcadObject owner, IBuildingModelObjectViewCreator viewCreator) : base(owner, viewCreator)
        {
        }

        public bool IsWhSwapped { get; set; }

        public bool ExcludeFromExternalExport { get; set; }
    }
}
