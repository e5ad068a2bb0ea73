/*
 * Supplies one DWG view per building model object, creating it the first time and returning the
 * cached instance after that. ProvideView drives the work in order: a subclass creates the view, a
 * subclass copies the object's parameters onto it, the view is cached, and then layers are
 * assigned. Each view part that has no layer name gets the object's own layer name, and each layer
 * the parts refer to is recreated in the view's paper.
 */
using System.Collections.Generic;
using System.Linq;
using static Prisarix.Common.Guard.ThrowIf;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace Prisarix.Acad.BuildingModel
{
    public abstract class BuildingModelObjectDwgViewCreator : IBuildingModelObjectViewCreator
    {
        /// <summary>
        /// Layer service used by ProvideView for layer setup; the parameterless constructor
        /// resolves it from the platform.
        /// </summary>
        private readonly IAcadLayerService _acadLayerService;

        protected BuildingModelObjectDwgViewCreator(IAcadLayerService acadLayerService)
        {
            _acadLayerService = acadLayerService;
        }

        /// <summary>
        /// Resolves the layer service through CwPlatform.ResolveNotNull, so subclasses only need to
        /// implement the two abstract members.
        /// </summary>
        protected BuildingModelObjectDwgViewCreator() : this(CwPlatform.ResolveNotNull<IAcadLayerService>())
        {
        }

        #region IBuildingModelObjectViewCreator Members

        public IBuildingModelObjectView ProvideView(IAcadNet net, IBuildingModelObject modelObject)
        {
            Argument.IsNull(net, nameof(net));
            Argument.IsNull(modelObject, nameof(modelObject));

            // The cache key is the model object itself, so each creator instance builds at most
            // one non-null view per object.
            if (!_viewCache.ContainsKey(modelObject))
            {
                var view = CreateView(net, modelObject);
                // A null view is not cached, so a later call for the same object calls CreateView
                // again.
                if (view == null)
                    return null;
                CopyParamsToView(modelObject, view);
                // The view is cached before its layers are set up, so if the layer step fails,
                // later calls return this view without repeating that setup.
                _viewCache.Add(modelObject, view);
                CreateLayerAndSetToView(modelObject, view, _acadLayerService);
            }
            return _viewCache[modelObject];
        }

        #endregion

        private readonly Dictionary<IBuildingModelObject, IBuildingModelObjectDwgView> _viewCache =
            new Dictionary<IBuildingModelObject, IBuildingModelObjectDwgView>();

        public void CreateLayerAndSetToView(IBuildingModelObject modelObject, IBuildingModelObjectDwgView view, IAcadLayerService layerService)
        {
            if (modelObject.Layer != null)
            {
                layerService.SetObjectLayer(view, modelObject.Layer);

                // Only runs when the object has a layer. Parts with a null or empty LayerName take
                // that layer's name, which changes the model object's own view parts.
                modelObject.ViewParts
                    .Where(vp => string.IsNullOrEmpty(vp.LayerName))
                    .ForEach(vp => { vp.LayerName = modelObject.Layer.LayerName; });
            }

            // Duplicate names are looked up once. For example, part names "A", "A" and "" with
            // object layer "L" become "A", "A", "L", which gives two lookups. Each layer is read
            // from the owner's paper and created in the view's paper, and names not found there
            // are skipped.
            modelObject.ViewParts
                .Select(part => part.LayerName)
                .Distinct()
                .Select(name => layerService.GetLayer(modelObject.Owner.paperId, name))
                .Where(partLayer => partLayer != null)
                .ForEach(partLayer => layerService.CreateLayer(view.AcId.paperId, partLayer));
        }

        #region Abstract Members

        /// <summary>
        /// Called once for each new view, right after CreateView and before the view is cached.
        /// </summary>
        protected abstract void CopyParamsToView(IBuildingModelObject modelObject, IBuildingModelObjectDwgView view);
        /// <summary>
        /// Returning null tells ProvideView that no view exists for this object.
        /// </summary>
        protected abstract IBuildingModelObjectDwgView CreateView(IAcadNet net, IBuildingModelObject modelObject);

        #endregion
    }
}
