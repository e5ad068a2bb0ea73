using JetBrains.Annotations;

namespace Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators
{
    /// <summary>
    /// Создатель трассы по модели виртуального объекта
    /// </summary>
    public sealed class VirtualConnectorModelDwgViewCreator : ConnectorModelDwgViewCreator
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public VirtualConnectorModelDwgViewCreator()
        {
            // By default no DWG view is created, so CreateView returns null.
            CreateDwgView = false;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="createDwgView">Создавать DWG-вид</param>
        public VirtualConnectorModelDwgViewCreator(bool createDwgView)
        {
            CreateDwgView = createDwgView;
        }

        /// <summary>
        /// Создание вида объекта
        /// </summary>
        /// <param name="net">Сеть назначения</param>
        /// <param name="modelObject">Описание объекта</param>
        protected override IBuildingModelObjectDwgView CreateView(IAcadNet net, IBuildingModelObject modelObject)
        {
            // When disabled, the connector is kept only as a model object and gets no drawing
            // view.
            if (!CreateDwgView)
            {
                return null;
            }

            return base.CreateView(net, modelObject);
        }

        /// <summary>
        /// Создавать DWG-вид
        /// </summary>
        private bool CreateDwgView { get; }
    }
}
