/*
 * Turns a connector (trace) model into a trace view in the drawing. CreateView makes the view
 * through the object factory and fills its vertex points from the model. CopyParamsToView then
 * shifts and rotates the model's view parts, hands them to the view and rebuilds the view's
 * vertices from those points.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad.BuildingModel.ModelObjectsViews;
using Prisarix.Utils;
using CwPlatform = Prisarix.CwPlatform;

namespace Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators
{
    /// <summary>
    /// Создатель трассы по модели объекта
    /// </summary>
    public class ConnectorModelDwgViewCreator : BuildingModelObjectDwgViewCreator
    {
        private readonly IWoObjectFactory _woObjectFactory;

        public ConnectorModelDwgViewCreator()
        {
            _woObjectFactory = CwPlatform.ResolveNotNull<IWoObjectFactory>();
        }

        /// <summary>
        /// Создание вида объекта
        /// </summary>
        /// <param name="net">Сеть назначения</param>
        /// <param name="modelObject">Описание объекта</param>
        [CanBeNull]
        protected override IBuildingModelObjectDwgView CreateView([JetBrains.Annotations.NotNull] IAcadNet net, IBuildingModelObject modelObject)
        {
            // Any model that is not a ConnectorModel gets no view.
            var connectorModel = modelObject as ConnectorModel;
            if (connectorModel == null)
            {
                return null;
            }

            // Null when the factory returns an object of another type.
            var view = _woObjectFactory.CreateConnector(net, typeof (ConnectorModelDwgView)) as ConnectorModelDwgView;
            if (view == null)
            {
                return null;
            }

            // Points returns the view's own backing list, so AddRange fills the view directly.
            view.Points.AddRange(connectorModel.Points);
            return view;
        }

        /// <summary>
        /// Копирование параметров модели в вид объекта
        /// </summary>
        protected override void CopyParamsToView([JetBrains.Annotations.NotNull] IBuildingModelObject modelObject,[JetBrains.Annotations.NotNull] IBuildingModelObjectDwgView view)
        {
            CopyParamsToView(modelObject as ConnectorModel, view as ConnectorModelDwgView);
        }

        /// <summary>
        /// Копирование параметров модели трассы в вид трассы
        /// </summary>
        /// <param name="modelObject">Модель трассы</param>
        /// <param name="view">Вид трассы</param>
        protected virtual void CopyParamsToView([CanBeNull]ConnectorModel modelObject, [CanBeNull]ConnectorModelDwgView view)
        {
            if (modelObject == null || view == null)
            {
                return;
            }

            // The parts are changed in place on the model, so running this twice on one model
            // applies the shift and rotation twice.
            foreach (var viewPart in modelObject.ViewParts)
            {
                viewPart.Move(modelObject.Shift.X, modelObject.Shift.Y, modelObject.Shift.Z);
                // Only the first rotation argument carries a value, the model's Angle, and it is
                // applied after the shift.
                viewPart.Rotate(modelObject.Angle, 0, 0);
            }

            view.ViewParts = modelObject.ViewParts;
            // The trace view places its vertices from Points, so the zero position passed here
            // does not move it.
            view.MoveToRealPosition(new Utils.Point3d.Point3d());
        }
    }
}
