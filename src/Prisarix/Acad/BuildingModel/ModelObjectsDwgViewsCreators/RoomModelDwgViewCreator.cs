/*
 * Makes room views for room element models. CreateView asks the object factory for an empty room
 * view, and CopyParamsToView gives it the model's view parts, orients it by the model's axes and
 * moves it to the model's center.
 */
using JetBrains.Annotations;
using Prisarix.Acad.BuildingModel.ModelObjects;
using Prisarix.Acad.BuildingModel.ModelObjectsViews;
using Prisarix.Utils;
using CwPlatform = Prisarix.CwPlatform;

namespace Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators
{
    /// <summary>
    /// Создатель видов помещений
    /// </summary>
    public sealed class RoomModelDwgViewCreator : BuildingModelObjectDwgViewCreator
    {
        private readonly IWoObjectFactory _woObjectFactory;

        public RoomModelDwgViewCreator()
        {
           _woObjectFactory = CwPlatform.ResolveNotNull<IWoObjectFactory>();
        }

        /// <summary>
        /// Создание вида объекта
        /// </summary>
        /// <param name="net">Сеть назначения</param>
        /// <param name="modelObject">Описание объекта</param>
        [CanBeNull]
        protected override IBuildingModelObjectDwgView CreateView([JetBrains.Annotations.NotNull] IAcadNet net, 
                                                       [CanBeNull]IBuildingModelObject modelObject)
        {
            // The model is not read here; every call makes a room view with a null object id, or
            // returns null if the factory returns another type.
            return _woObjectFactory.CreateObject(net, ObjectId.Null, typeof (RoomModelDwgView)) as RoomModelDwgView;
        }

        /// <summary>
        /// Копирование параметров модели в вид объекта 
        /// </summary>
        protected override void CopyParamsToView([CanBeNull] IBuildingModelObject modelObject, [CanBeNull] IBuildingModelObjectDwgView view)
        {
            // A model or view of another type is turned into null and skipped by the overload.
            CopyParamsToView(modelObject as RoomElementModel, view as RoomModelDwgView);
        }

        private void CopyParamsToView([CanBeNull] RoomElementModel modelObject, [CanBeNull] RoomModelDwgView view)
        {
            if (modelObject == null || view == null)
            {
                return;
            }

            view.ViewParts = modelObject.ViewParts;
            // Axes are applied before the center so the view ends up oriented and positioned as
            // the model.
            view.TransformBy(modelObject.AxisX, modelObject.AxisY, modelObject.AxisZ);
            view.MoveToRealPosition(modelObject.Center);
        }
    }
}
