/*
 * Creates the display object for a heating device model.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Piping.BuildingModel;

namespace Prisarix.Heating.Nets.Radiators
{
    /// <summary>
    /// Создатель объекта отображения объекта модели прибора.
    /// </summary>
    public sealed class HeatingDeviceModelDwgViewCreator : TbElementModelDwgViewCreator
    {
        /// <summary>
        /// Инициализирует экземпляр класса.
        /// </summary>
        public HeatingDeviceModelDwgViewCreator(WoUgoData ugoData)
            : base(ugoData)
        {
        }

        /// <inheritdoc />
        protected override IBuildingModelObjectDwgView CreateView(IAcadNet net, IBuildingModelObject modelObject)
        {
            // The view is built through the base class's CreateWoObject, using the model object's
            // Owner rather than the model object itself.
            return base.CreateWoObject<HeatingDeviceModelDwgView>(net, modelObject.Owner);
        }
    }
}
