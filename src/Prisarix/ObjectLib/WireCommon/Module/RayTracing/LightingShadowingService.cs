/*
 * Creates lighting shadow complexes from drawing entities the user selects. CreateShadowComplexes
 * prompts for a selection and passes each id to CreateLightingComplexById. That method validates
 * and resolves the id, computes an insert point, and creates a LightingShadowObject through
 * CreateLightingShadowObject. It then creates the LightingShadowComplex that pairs the source
 * entity with that object. GetHeightMm sets the new complex's height from its contour, and any
 * failed step yields null, so that entity is left out of the result.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.RayTracing;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.WireCommon.Module.RayTracing
{
    /// <summary>
    /// Сервис расчета перехватов
    /// </summary>
    [Component]
    public sealed class LightingShadowingService : ILightingShadowingService
    {
		/// <summary>
		/// Dependencies set once in the constructor and only read afterwards; the guards there
		/// reject a null for any of them.
		/// </summary>
		private readonly IWoObjectFactory _woObjectFactory;
		private readonly ICwCadDrawManager _cwCadDrawManager;
		private readonly IScaledSelectionService _acadServicesScaledSelection;
		private readonly IWoFactory _acadServicesWoFactory;
		private readonly IAcadNetFactory _netFactory;
		private readonly IAcadDBSetter _acadDBSetter;
		private readonly ICadScaleService _cadScaleService;

		public LightingShadowingService(IWoObjectFactory woObjectFactory, ICwCadDrawManager cwCadDrawManager, IScaledSelectionService acadServicesScaledSelection, IWoFactory acadServicesWoFactory, IAcadNetFactory netFactory, IAcadDBSetter acadDBSetter, ICadScaleService cadScaleService)
		{
			Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
			Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
			Guard.ThrowIf.Argument.IsNull(cwCadDrawManager, nameof(cwCadDrawManager));
			Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, nameof(acadServicesScaledSelection));
			Guard.ThrowIf.Argument.IsNull(acadServicesWoFactory, nameof(acadServicesWoFactory));
			Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
			Guard.ThrowIf.Argument.IsNull(cadScaleService, nameof(cadScaleService));

            _woObjectFactory = woObjectFactory;
			_cwCadDrawManager = cwCadDrawManager;
			_acadServicesScaledSelection = acadServicesScaledSelection;
			_acadServicesWoFactory = acadServicesWoFactory;
			_netFactory = netFactory;
			_acadDBSetter = acadDBSetter;
			_cadScaleService = cadScaleService;
        }

        /// <summary>
        /// Создать освещенности по выбору
        /// </summary>
        /// <returns>Список освещенностей</returns>
        public List<LightingShadowComplex> CreateShadowComplexes()
        {
            var result = new List<LightingShadowComplex>();
            var entitiesId = _acadServicesScaledSelection.SelectEntitySet("\n" + WireCommonLocalizationDictionary.SelectEntitiesForCreateShadowComplex.GetLocalizedString());
            // A cancelled or empty selection returns the empty list rather than null.
            if (entitiesId == null || entitiesId.Length == 0)
                return result;

            // Entities that fail to convert are dropped, so the result can be shorter than the
            // selection.
            result.AddRange(from t in entitiesId select CreateLightingComplexById(t) into complex where complex != null select complex);
            return result;
        }

        /// <summary>
        /// Создает освещенность по выбранному идентификатору графической сущности
        /// </summary>
        /// <param name="entityId">Идентификатор графической сущности</param>
        /// <returns>Освещенность</returns>
        private LightingShadowComplex CreateLightingComplexById(GlobalId entityId)
        {
            if (entityId.IsNull)
                return null;
            // Ids that IsWiseObject reports true for are skipped, so no complex is made from them.
            if (_acadServicesWoFactory.IsWiseObject(entityId))
                return null;
            // The selection yields a GlobalId; its handle is mapped to the ObjectId used by the
            // draw manager and stored in the complex list.
            var objId = _acadServicesWoFactory.GetIdByHandle(entityId.handle);
            if (objId.IsNull)
                return null;

            var insertPoint = new Point3d();
            if (_cwCadDrawManager.GetEntityCenter(objId, out insertPoint) != ErrCode.NotErr)
                return null;

            // The entity centre is converted from the current paper into model coordinates before
            // use.
            insertPoint = _cadScaleService.GetPointScaledToModel(_acadDBSetter.GetCurrentPaperId(), insertPoint);

            // A non-planar entity gets Z set to 0, e.g. a centre (100, 200, 1500) becomes (100,
            // 200, 0); a planar one keeps its Z.
            insertPoint = !_cwCadDrawManager.IsEntityPlanar(objId) ?
	            new Point3d(insertPoint.X, insertPoint.Y, 0) : insertPoint;

            ObjectId shadowObjId;
            // The equivalent and the complex are each created in a fresh net obtained from the
            // factory.
            if (!CreateLightingShadowObject(_netFactory.NewNet(), insertPoint, out shadowObjId))
                return null;
			
            // Order matters: LightingShadowComplex reads the source entity at index 0 as EntityId
            // and the equivalent at index 1 as ObjectId.
            var objs = new List<ObjectId> { objId, shadowObjId };
            var light = _woObjectFactory.CreateComplexElement<LightingShadowComplex>(_netFactory.NewNet(), objs, insertPoint);
            if (light == null)
                return null;

            light.Label = WireCommonLocalizationDictionary.LightingShadowShadowComplex.GetLocalizedString();
            // The new complex starts with a bottom offset of 0 and a height taken from its
            // contour.
            light.HeightDownMm = 0;
            light.HeightMm = GetHeightMm(light);

            // The complex is saved first, then its view is rebuilt with the heights just set.
            light.SaveMe();
            light.UpdateView();

            return light;
        }

        /// <summary>
        /// Возвращает фактическую высоту перехвата по связанному объекту (комната или контурная линия здания)
        /// </summary>
        /// <param name="shadowComplex">комплекс перехвата</param>
        /// <returns></returns>
        internal static double GetHeightMm(LightingShadowComplex shadowComplex)
        {
            // Contours are tried in a fixed order. A room contour's RoomHeightMm wins, then a BIM
            // area contour's Height, then a building floor contour's RoomFloorHeight. If none is
            // found the height is 0.
            var roomContour = shadowComplex.GetContour<IRoomContour>();
            if (roomContour != null)
                return roomContour.RoomHeightMm;

            var bimAreaContour = shadowComplex.GetContour<IBimAreaContour>();
            if (bimAreaContour != null)
                return bimAreaContour.Height;

            var contour = shadowComplex.GetContour<IBuildingModelFloorContour>();
            if (contour == null)
                return 0;

            return contour.RoomFloorHeight;
        }
		
        /// <summary>
        /// Создает объект-эквивалент
        /// </summary>
        /// <param name="net"></param>
        /// <param name="pos">базовая точка для создания объекта</param>
        /// <param name="objId"></param>
        /// <returns></returns>
        private bool CreateLightingShadowObject(IAcadNet net, Point3d pos, out ObjectId objId)
        {
            // The out parameter is set to an empty id first, so every false return leaves it
            // defined.
            objId = new ObjectId();

            var obj = _woObjectFactory.CreateObject(
                net,
                new ObjectId(),
                typeof(LightingShadowObject),
                pos, 
                0,
                new Point3d());

            if (obj == null)
                return false;

            // The created object's handle is resolved to an ObjectId; a null result counts as
            // failure even though the object was created.
            objId = _acadServicesWoFactory.GetIdByHandle(obj.AcId.handle);
            if (objId.IsNull)
                return false;

            return true;
        }
	}
}
