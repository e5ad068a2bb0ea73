/*
 * Builds equipment element views from element models. When symbol data is set, CreateWoObject
 * finds the named symbol in its file while the owner's paper database is active, records the view
 * type's id in the symbol data, copies the symbol into the drawing and creates the view from it;
 * otherwise it asks the object factory for a bare view. CopyParamsToView then adds custom
 * connection points, assigns view parts, orients and places the view, and passes on the stretch
 * sizes, bounds and scheme flag. Callers must set those properties on the creator before the copy
 * runs.
 */
using JetBrains.Annotations;
using Prisarix.Cad.Impl;
using Prisarix.Acad.BuildingModel.ModelObjectsViews;
using Prisarix.Utils;
using Prisarix.Extensions;
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;

using NativeAcadDbSetter = Prisarix.Acad.Interop.NativeComponent.IAcadDBSetter;
using NativeWoUgoManager = Prisarix.Acad.Interop.NativeComponent.IWoUgoManager;

namespace Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators
{
    /// <summary>
    /// Построитель объектов-оборудования
    /// </summary>
    public class ElementModelDwgViewCreator : BuildingModelObjectDwgViewCreator
    {
        /// <summary>
        /// Not readonly: CreateWoObject writes the element type id into this symbol data, and the
        /// value stays for later calls.
        /// </summary>
        private WoUgoData _ugoData;
        private readonly IUgoTypes _ugoTypes;
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly NativeAcadDbSetter _acadDBSetter;
        private readonly NativeWoUgoManager _woUgoManager;
        private readonly IWoFactory _acadServicesWoFactory;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ElementModelDwgViewCreator(WoUgoData ugoData, IAcadLayerService layerService, IUgoTypes ugoTypes,
            IWoObjectFactory woObjectFactory, NativeAcadDbSetter acadDBSetter, NativeWoUgoManager woUgoManager,
            IWoFactory acadServicesWoFactory)
            : base(layerService)
        {
            _ugoData = ugoData;
            _ugoTypes = ugoTypes;
            _woObjectFactory = woObjectFactory;
            _acadDBSetter = acadDBSetter;
            _woUgoManager = woUgoManager;
            _acadServicesWoFactory = acadServicesWoFactory;
        }

        /// <summary>
        /// A creator without symbol data (the default <see cref="WoUgoData"/>), for elements whose view is made from
        /// their graphics alone.
        /// </summary>
        public ElementModelDwgViewCreator()
            : this(default(WoUgoData))
        {
        }

        /// <summary>
        /// Resolves every service from the platform container; default symbol data gives views
        /// without a symbol.
        /// </summary>
        public ElementModelDwgViewCreator(WoUgoData ugoData)
            : this(ugoData, CwPlatform.ResolveNotNull<IAcadLayerService>(), CwPlatform.ResolveNotNull<IUgoTypes>(), CwPlatform.ResolveNotNull<IWoObjectFactory>(), CwPlatform.ResolveNotNull<NativeAcadDbSetter>(), CwPlatform.ResolveNotNull<NativeWoUgoManager>(), CwPlatform.ResolveNotNull<IWoFactory>())
        {
        }

        /// <summary>
        /// Создание вида объекта
        /// </summary>
        /// <param name="net">Сеть назначения</param>
        /// <param name="modelObject">Описание объекта</param>
        protected override IBuildingModelObjectDwgView CreateView(IAcadNet net, IBuildingModelObject modelObject)
        {
            var view = CreateWoObject<ElementModelDwgView>(net, modelObject.Owner);
            return view;
        }

        /// <summary>
        /// Копирование параметров модели в вид объекта
        /// </summary>
        protected override void CopyParamsToView(IBuildingModelObject modelObject, IBuildingModelObjectDwgView view)
        {
            CopyParamsToView(modelObject as ElementModel, view as ElementModelDwgView);
        }

        protected T CreateWoObject<T>(IAcadNet net, GlobalId owner)
            where T : class, IBuildingModelObjectDwgView
        {
            // Without symbol data the view is created with a null object id and no symbol is
            // looked up.
            if (_ugoData.IsNull())
            {
                return _woObjectFactory.CreateObject(net, ObjectId.Null, typeof(T)) as T;
            }
            
            ObjectId objectId;
            // The symbol lookup and the type id query run against the owner's paper database only
            // for the duration of this block.
            using (new DisposableDataBaseSetter(owner.paperId, _acadDBSetter))
            {
                _woUgoManager.GetUgoId(out objectId, _ugoData.FileName, _ugoData.UgoName);
                if (objectId.IsNull)
                {
                    // A symbol that is not found in the file gives no view.
                    return null;
                }

                _ugoData.UgoElemTypeId = _ugoTypes.GetTypeId(typeof (T));
            }
            
            // Locates the found symbol object by its handle on the owner's paper, the form
            // CopyUgoViewToDb takes.
            var mem = new GlobalId
            {
                handle = _acadServicesWoFactory.GetHandleById(objectId),
                paperId = owner.paperId
            };

            _woUgoManager.CopyUgoViewToDb(mem, string.Empty);

            // Null when the factory result is not of type T.
            return _woObjectFactory.CreateObject(net, _ugoData, typeof(T)) as T;
        }

        private void ApplyTransformations(ElementModelBase element, ElementModelBaseDwgView view)
        {
            // Orientation is set from the element's axes before the center is applied as the
            // position.
            view.TransformBy(element.AxisX,element.AxisY,element.AxisZ);
            view.MoveToRealPosition(element.Center);
        }

        /// <summary>
        /// Устанавливает кастомные коннекшн поинты
        /// Устанавливает виды графических объектов, составляющих объект
        /// Вычисляет границы объекта
        /// Устанавливает координаты вершины выноски
        /// Признак того, что элемент оборудования не включать в схему
        /// </summary>
        /// <param name="modelObject">Описание оборудования</param>
        /// <param name="view">Вид объекта</param>
        protected virtual void CopyParamsToView([CanBeNull]ElementModel modelObject, [CanBeNull]ElementModelDwgView view)
        {
            if (modelObject == null || view == null)
            {
                return;
            }

            // Each key is the connection point index and each value its position.
            modelObject.CustomCpPoints.ForEach(cp => view.AddNewConnectionPoint(cp.Key, cp.Value));
            // The view stores a copy of the list, but the parts themselves are shared with the
            // model.
            view.ViewParts = modelObject.ViewParts;

            ApplyTransformations(modelObject, view);
            view.StretchSizeX = StretchSizeX;
            view.StretchSizeY = StretchSizeY;
            // A null bound box makes the view report an empty BoundBox3d.
            view.ElementBoundBox = BoundBox;
            view.ExcludeFromAcsoScheme = ExcludeFromAcsoScheme;
        }

        public double StretchSizeX { get; set; }
        public double StretchSizeY { get; set; }
        public BoundBox3d BoundBox { get; set; }

        /// <summary>
        /// Признак того, что элемент оборудования не включать в схему
        /// </summary>
        public bool ExcludeFromAcsoScheme { get; set; }
    }
}
