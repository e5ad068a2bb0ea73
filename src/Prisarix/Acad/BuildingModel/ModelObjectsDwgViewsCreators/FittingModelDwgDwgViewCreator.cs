/*
 * Builds fitting views through the fitting creator of the platform's fitting DWG service instead
 * of from a symbol, and afterwards copies only the view parts.
 */
using Prisarix.Common.Guard;
using Prisarix.Acad.Module;
using Prisarix.Acad.BuildingModel.ModelObjects;
using Prisarix.Utils;

namespace Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators
{
    /// <summary>
    /// Построитель фитингов
    /// </summary>
    public sealed class FittingModelDwgDwgViewCreator : ElementModelDwgViewCreator
    {
        public FittingModelDwgDwgViewCreator() : base(default(WoUgoData))
        {
        }

        protected override IBuildingModelObjectDwgView CreateView(IAcadNet net, IBuildingModelObject modelObject)
        {
            Guard.ThrowIf.Argument.IsNull(modelObject, nameof(modelObject));
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));

            // Resolved on every call; when no fitting creator is set, no view is made.
            var modelFittingCreator = CwPlatform.ResolveNotNull<IModelFittingDwgCreator>();
            var creator = modelFittingCreator.FittingCreator;
            if (creator == null)
            {
                return null;
            }
            var fittingModel = modelObject as FittingModel;
            if (fittingModel != null)
            {
                // The fitting is created at the model's center; any model that is not a
                // FittingModel gets no view.
                return creator.CreateFitting(net, fittingModel.Center) as IBuildingModelObjectDwgView;
            }

            return null;
        }

        protected override void CopyParamsToView(IBuildingModelObject modelObject, IBuildingModelObjectDwgView view)
        {
            // No transform or placement follows, since the fitting was created at the model's
            // center.
            view.ViewParts = modelObject.ViewParts;
        }
    }
}
