using Prisarix.Acad.BuildingModel.ModelObjectsViews;
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ViewParts;
using Prisarix.CAE.Db.Space;
using Prisarix.CAE.Objects.Opening;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators
{
    /// <summary>
    ///     фабрика создания <see cref="ElementModelBase" />,
    ///     предоставляет методы для создания моделей осветительных элементов:
    ///     примитив <see cref="AcadNode" />,
    ///     интегрированное внутреннее освещение <see cref="IAcadKit" />,
    ///     интегрированное внутреннее освещение из набора амортизаторов <see cref="IAcadKit" />.
    /// </summary>
    [Component]
    public sealed class ElementModelCreator : IElementModelCreator
    {
        #region private fields

        private readonly IWoUgoManager _woUgoManager;
        private readonly IUgoTypes _ugoTypes;

        #endregion


        #region constructor

        /// <summary>
        ///     создает фабрику <see cref="ElementModelCreator" />.
        /// </summary>
        /// <param name="woUgoManager">менеджер ifunivers.dll.</param>
        /// <param name="ugoTypes">типы внешних представлений фитингов.</param>
        public ElementModelCreator(IWoUgoManager woUgoManager, IUgoTypes ugoTypes)
        {
            Guard.ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));
            Guard.ThrowIf.Argument.IsNull(ugoTypes, nameof(ugoTypes));

            _woUgoManager = woUgoManager;
            this._ugoTypes = ugoTypes;
        }

        #endregion


        #region IElementModelCreator implementation

        /// <summary>
        ///     создает осветительный элемент <see cref="ElementModel" /> с примитивом AcadNode.
        /// </summary>
        /// <param name="acadNode"> исходный осветительный элемент. </param>
        /// <returns> экземпляр - <see cref="ElementModel" /> или null, если объект не удалось создать. </returns>
        public IBuildingModelObject CreateElement(AcadNode acadNode)
        {
            Guard.ThrowIf.Argument.IsNull(acadNode, nameof(acadNode));

            // Returns null when the view data cannot be read for this node's id, so callers must
            // skip such nodes.
            var creator = TryCreateUgoViewCreator(acadNode.AcId, out var ugoViewCreator);
            if (!creator) return null;

            var model = new ElementModel(acadNode, ugoViewCreator)
            {
                Layer = acadNode.Layer
            };

            // Places the model at the node's area position before rotation and mounting height are
            // applied, so both act on the final plan position.
            model.MoveToPosition(acadNode.AreaPosition, Point3d.Zero);

            // Only stretchable nodes pass their stretch sizes and bound box to the view creator;
            // others keep the values the creator already has.
            if (acadNode is IStretchObject stretchObject)
            {
                ugoViewCreator.StretchSizeX = stretchObject.StretchSizeX;
                ugoViewCreator.StretchSizeY = stretchObject.StretchSizeY;
                ugoViewCreator.BoundBox = acadNode.GetBoundBox();
            }

            model.ViewParts.AddRange(acadNode.GetGraphic3DView());

            // A null layer name leaves the view parts on whatever layer they already carry.
            if (acadNode.LayerName != null) ApplyLayerNameToViewParts(model.ViewParts, acadNode.LayerName);

            model.Rotate(acadNode.GetUgoRotation());
            // Mounting height is applied last, as an extra move of the model by the height along
            // Z, after position and rotation are set.
            ApplyMountingHeight(model, acadNode);
            return model;
        }

        
        /// <summary>
        ///     создает осветительный элемент <see cref="ElementModel" /> с данными из <see cref="IDbSpace" />.
        /// </summary>
        /// <param name="owner"> владелец <see cref="IDbSpace" />. </param>
        /// <param name="instance"> объект <see cref="IDbSpace" />. </param>
        /// <returns> экземпляр - <see cref="ElementModel" /> или null, если объект не удалось создать. </returns>
        public IBuildingModelObject CreateElementFromDbSpaceItemInstance(AcadObject owner,
            IDbSpaceItemInstance<IDbSpaceElementItem> instance, object propertiesObject)
        {
            Guard.ThrowIf.Argument.IsNull(owner, nameof(owner));
            Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));
            Guard.ThrowIf.Argument.IsNull(propertiesObject, nameof(propertiesObject));

            var graphicProvider = instance.Item.GraphicProvider;
            // Returns null when the graphic provider has no 3D view or that view has no entities.
            if (!TryGetValidView(graphicProvider, out var view)) return null;

            ElementModel model;
            // Fails with null when the owner has no main node, since the layer and layer name are
            // both taken from that node.
            model = TryCreateBaseModel(owner, out IAcadNode ownerNode);
            if (model == null) return null;
            model.PropertiesObject = propertiesObject;

            var transformation = instance.TransformationMatrix;
            // The instance matrix gives both the placement point and the three axes, so axes and
            // position come from one source.
            transformation.GetCoordinateSystem(out var position, out var xx, out var yy, out var zz);
            model.ViewParts.Add(BuildGraphicsViewPart(graphicProvider, view, transformation));

            var layerName = ownerNode.LayerName;
            if (layerName != null)
                ApplyLayerNameToViewParts(model.ViewParts, layerName);

            model.AxisX = xx;
            model.AxisY = yy;
            model.AxisZ = zz;
            // No mounting height is applied here, unlike the other creation paths.
            model.MoveToPosition(position, Point3d.Zero);

            return model;
        }

        /// <summary>
        ///     создает осветительный элемент <see cref="ElementModel" /> из
        ///     <see cref="AcadObject" />.
        /// </summary>
        /// <param name="acadObject"> исходный объект. </param>
        /// <param name="transform"> матрица трансформации объекта. </param>
        /// <returns> экземпляр - <see cref="ElementModel" /> или null, если объект не удалось создать. </returns>
        public IBuildingModelObject CreateInnerElement(AcadObject acadObject, Matrix3d transform)
        {
            Guard.ThrowIf.Argument.IsNull(acadObject, nameof(acadObject));

            ElementModel creator;
            creator = TryCreateBaseModel(acadObject, out IAcadNode ownerNode);
            if (creator == null) return null;

            creator.ViewParts.AddRange(acadObject.GetGraphic3DView());
            // An object without any 3D graphics gives no model at all.
            if (creator.ViewParts.Count == 0) return null;

            var sourceUgoAngle = ownerNode.GetUgoRotation();
            // The owner's view direction is turned into an angle about Z measured from the X axis,
            // for example a direction along Y gives a quarter turn.
            var angle = sourceUgoAngle.AngleTo(Point3d.AxeX, Point3d.AxeZ);
            var rotateTransform = new Matrix3d();
            rotateTransform.SetToRotation(angle, Point3d.AxeZ);

            // The nested object's own transform is combined with the owner's rotation, so its axes
            // follow the owner's turn.
            var resultTransform = transform * rotateTransform;
            resultTransform.GetCoordinateSystem(out var position, out var xx, out var yy, out var zz);

            var layerName = ownerNode.LayerName;
            if (layerName != null) ApplyLayerNameToViewParts(creator.ViewParts, layerName);

            creator.AxisX = xx;
            creator.AxisY = yy;
            creator.AxisZ = zz;

            // The nested offset is rotated with the owner and then added to the owner's area
            // position.
            creator.MoveToPosition(ownerNode.AreaPosition + position * rotateTransform, Point3d.Zero);
            ApplyMountingHeight(creator, ownerNode);

            return creator;
        }

        /// <summary>
        ///     создает осветительные элементы из набора амортизаторов <see cref="IAcadKit" />.
        /// </summary>
        /// <param name="kitNode"> исходный осветительный элемент </param>
        /// <returns></returns>
        public IReadOnlyList<IBuildingModelObject> CreateKitElements(IAcadKit kitNode)
        {
            Guard.ThrowIf.Argument.IsNull(kitNode, nameof(kitNode));

            var dbSpace = kitNode.DbSpace;
            if (dbSpace == null)
                // осветительный элемент не содержит компоновочную схему (установлена на инструментальном чертеже) 
                return new List<IBuildingModelObject>();

            // Only element-type instances in the layout are built; instances that produce no model
            // are dropped, so the list may be shorter than the layout.
            return dbSpace.Instances.OfType<IDbSpaceItemInstance<IDbSpaceElementItem>>().Select(instance =>
                CreateKitElement(kitNode, instance)).Where(model => model != null).ToList();
        }


        /// <summary>
        ///     создает внешее представление <see cref="ElementModelDwgView" /> осветительного элемента
        ///     из компоновочной схемы.
        /// </summary>
        /// <param name="kitNode">комплект осветительной арматуры.</param>
        /// <param name="instance">компонент схемы.</param>
        /// <returns>дуга чертежа <see cref="Prisarix.Acad.BuildingModel.ModelObjects.ElementModelDwgView"/>.</returns>
        public IBuildingModelObject CreateKitElement(IAcadKit kitNode, IDbSpaceItemInstance<IDbSpaceElementItem> instance)
        {
            Guard.ThrowIf.Argument.IsNull(kitNode, nameof(kitNode));

            var graphicProvider = instance.Item.GraphicProvider;
            if (graphicProvider == null) return null;

            var creator = TryCreateUgoViewCreator(kitNode.AcId, out var ugoViewCreator);
            if (!creator) return null;

            var model = new ElementModel(kitNode, ugoViewCreator)
            {
                Layer = kitNode.Layer
            };

            if (graphicProvider is IDbObject graphicProviderDbObj)
                model.PropertiesObject = kitNode.CreateElementPropertiesObject(graphicProviderDbObj);

            var instanceTransform = BuildKitInstanceTransform(kitNode, instance);
            var rotationZ = MathUtils.AngleBetweenVectors(Point3d.AxeX, kitNode.GetUgoRotation(), Point3d.AxeZ);
            // The instance offset is turned by the kit's rotation about Z before being added to
            // the kit position, so kit elements follow the kit's turn in plan.
            model.MoveToPosition(kitNode.AreaPosition + instanceTransform.Translation.GetRotated(Point3d.AxeZ, rotationZ), Point3d.Zero);

            // This check comes after the model has been created and moved, so a kit instance
            // without a usable view still yields null.
            if (!TryGetValidView(graphicProvider, out var view)) return null;
            // The graphics part is built with an identity placement; orientation comes from the
            // model axes set below.
            var graphicsVpTransform = new Matrix3d(Point3d.Zero, Point3d.AxeX, Point3d.AxeY, Point3d.AxeZ);
            model.ViewParts.Add(BuildGraphicsViewPart(graphicProvider, view, graphicsVpTransform));
            
            instanceTransform.GetCoordinateSystem(out _, out var xx, out var yy, out var zz);
            model.AxisX = xx;
            model.AxisY = yy;
            model.AxisZ = zz;
            // A second guard; this path always adds one view part just above.
            if (model.ViewParts.IsEmpty()) return null;

            if (kitNode.LayerName != null)
                ApplyLayerNameToViewParts(model.ViewParts, kitNode.LayerName);

            model.Rotate(kitNode.GetUgoRotation());

            // Tilts all three axes by the slope of the cable route so the fitting lies along a
            // sloped route; on a flat route the matrix keeps its default.
            var nabRotation = ComputeRotationOnTrace(kitNode);
            model.AxisX = (model.AxisX * nabRotation).Normalize();
            model.AxisY = (model.AxisY * nabRotation).Normalize();
            model.AxisZ = (model.AxisZ * nabRotation).Normalize();
            // Moves the centre in plan only, by the offset between the route position and the area
            // position; Z is kept for the mounting height.
            model.Center = AdjustCenterOnTrace(kitNode, model);
            ApplyMountingHeight(model, kitNode);

            return model;
        }

        #endregion


        #region private methods

        /// <summary>
        ///     создает базовый объект <see cref="ElementModel" />.
        /// </summary>
        /// <param name="owner">владелец объекта <see cref="ElementModel" />.</param>
        /// <param name="ownerNode">объект - владелец для этого объекта <see cref="ElementModel" />.</param>
        /// <returns>
        ///     экземпляр - <see cref="ElementModel" />
        ///     или null в случае невозможности создания из-за null ссылок.
        /// </returns>
        private static ElementModel TryCreateBaseModel(IAcadObject owner, out IAcadNode ownerNode)
        {
            ownerNode = owner.MainAcadNodeOwner;
            if (ownerNode == null) return null;

            // Models built this way get a view creator with default data instead of data read from
            // the view manager.
            var model = new ElementModel(owner, new ElementModelDwgViewCreator(ugoData: default))
            {
                Layer = ownerNode.Layer
            };

            return model;
        }

        /// <summary>
        ///     создает внешнее представление осветительного элемента <see cref="ElementModelDwgView" />.
        /// </summary>
        /// <param name="acadId">глобальный идентификатор осветительного элемента.</param>
        /// <param name="creator">объект <see cref="ElementModelDwgViewCreator" />.</param>
        /// <returns>true при успешном создании объекта, иначе false.</returns>
        private bool TryCreateUgoViewCreator(GlobalId acadId, out ElementModelDwgViewCreator creator)
        {
            var err = _woUgoManager.GetWoUgoData(acadId, out var data);
            if (err != ErrCode.Ok)
            {
                creator = null;
                return false;
            }

            // The element type id is overwritten so the view built later is always an element
            // view.
            data.UgoElemTypeId = _ugoTypes.GetTypeId(typeof(ElementModelDwgView));

            creator = new ElementModelDwgViewCreator(data);
            return true;
        }

        /// <summary>
        ///     создает графическое представление компонента <see cref="IDbSpaceItemInstance{T}"/> с помощью IGraphService.
        /// </summary>
        /// <param name="graphicProvider">провайдер соединений (<see cref="IDbGraphicProvider"/>).</param>
        /// <param name="view">внешнее графическое представление (<see cref="IDbGraphic"/>).</param>
        /// <param name="transform">матрица трансформации компоновки.</param>
        /// <returns>дуга чертежа <see cref="GraphicsViewPart"/>.</returns>
        private static GraphicsViewPart BuildGraphicsViewPart(IDbGraphicProvider graphicProvider,
            IDbGraphic view, Matrix3d transform)
        {
            transform.GetCoordinateSystem(out _, out var xx, out var yy, out var zz);
            // The view part stores rotation as three angles, so the axes are converted into alpha,
            // beta and gamma.
            var xyzRot = AlphaBetaGamaRotation.ConvertFromAxis(xx, yy, zz);
            var result = new GraphicsViewPart(true, xyzRot.Alpha, xyzRot.Beta, xyzRot.Gamma)
            {
                GraphicsNameId = graphicProvider.GetViewBlockName(),
                Center = Point3d.Zero,
                GraphicsEntities = view.AutoSelectSize
                    ? view.GraphicView.GetScaledView3D(graphicProvider).Entities
                    : view.GraphicView.Entities,
            };
            return result;
        }
        
        /// <summary>
        /// Проверяет <see cref="IDbGraphicProvider"/> на наличие не пустого экземпляра <see cref="IDbGraphic"/>.
        /// </summary>
        /// <param name="graphicProvider">объект типа <see cref="IDbGraphicProvider"/></param>
        /// <param name="view">объект типа <see cref="IDbGraphic"/></param>
        /// <returns>true при успешном выполнении, иначе вернет false</returns>
        private static bool TryGetValidView(IDbGraphicProvider graphicProvider, out IDbGraphic view)
        {
            view = graphicProvider?.Db3dView;
            // A view counts as valid only if it is present, has a graphic view and that view has
            // at least one entity.
            return view?.GraphicView != null && !view.GraphicView.Entities.IsEmpty();
        }

        /// <summary>
        ///     Рассчитывает матрицу трансформации для <see cref="IAcadKit" />(get3DObjectPosition, get3DAlphaRotation,
        ///     get3DBetaRotation и get3DGammaRotation),
        ///     умножается на матрицу трансформации экземпляра схемы.
        /// </summary>
        /// <param name="kitNode">комплект осветительной арматуры.</param>
        /// <param name="instance">компонент схемы.</param>
        /// <returns>матрица <see cref="Matrix3d"/></returns>
        private static Matrix3d BuildKitInstanceTransform(ICadObjectTransformMatrix kitNode,
            IDbSpaceItemInstance<IDbSpaceElementItem> instance)
        {
            // The kit's own rotation and position come first and the layout instance matrix is
            // applied on top of them.
            var tr0 = Matrix3DFactory.CreateRotationMatrix(
                kitNode.Get3DAlphaRotation(),
                kitNode.Get3DBetaRotation(),
                kitNode.Get3DGammaRotation());
            var transform = new Matrix3d(kitNode.Get3DObjectPosition(), tr0.X, tr0.Y, tr0.Z);
            var resTransform = transform * instance.TransformationMatrix;
            return resTransform;
        }

        /// <summary>
        ///     задает имя слоя для дуг чертежа.
        /// </summary>
        /// <param name="viewParts">
        ///     коллекция типа <see cref="GraphicsViewPart" />
        ///     ,
        ///     которую необходимо поместить в определенный слой (layerName).
        /// </param>
        /// <param name="layerName">имя слоя.</param>
        private static void ApplyLayerNameToViewParts(IEnumerable<IViewPart> viewParts, string layerName)
        {
            foreach (var viewPart in viewParts) viewPart.LayerName = layerName;
        }

        /// <summary>
        ///     задает высоту установки для светильника.
        /// </summary>
        /// <param name="model"><see cref="ElementModel" /></param>
        /// <param name="source">поставщик данных.</param>
        private static void ApplyMountingHeight(IBuildingModelObject model, object source)
        {
            if (source is Ifaces.IMountingHeightProvider mountingHeightProvider)
                model.MoveToPosition(new Point3d(0, 0, mountingHeightProvider.MountingHeightMm), Point3d.Zero);
        }

        /// <summary>
        ///     определяет координаты светильника <see cref="ElementModel" /> в зависимости от расстояни до осветительной трассы.
        /// </summary>
        /// <param name="kitNode">объект <see cref="IAcadNode" />.</param>
        /// <param name="model">модель освещения <see cref="ElementModel" />.</param>
        /// <returns>координаты объекта</returns>
        private static Point3d AdjustCenterOnTrace(IAcadNode kitNode, IBuildingModelObject model)
        {
            var pos = AcadTrace.GetPositionOnTrace(kitNode);
            var pos0 = kitNode.AreaPosition;

            var xx = pos.X - pos0.X;
            var yy = pos.Y - pos0.Y;
            return new Point3d(model.Center.X + xx, model.Center.Y + yy, model.Center.Z);
        }

        /// <summary>
        ///     определяет матрицу поворота связанную с осветительной трассой.
        /// </summary>
        /// <param name="kitNode">объект <see cref="IAcadNode" />.</param>
        /// <returns>матрица поворота</returns>
        private static Matrix3d ComputeRotationOnTrace(IAcadNode kitNode)
        {
            var trace = AcadTrace.GetElementTrace(kitNode);
            var rotationMatrix = new Matrix3d();
            if (trace is Acad.SlopeTraceKit.ISlopeTrace traceSl)
            {
                GlobalId traceGid = default;
                kitNode.Net.WoHlGraphIterator.GetMainObjectNode(ref traceGid, kitNode.AcId);
                // A null id means the node has no main object node, and the default rotation is
                // returned.
                if (!traceGid.IsNull)
                {
                    var cpIndex = kitNode.Net.WoHlGraphIterator.GetCpIndexByNode(traceGid, trace.AcId);
                    // A negative index means the route is not connected to that node.
                    if (cpIndex >= 0)
                    {
                        var cpOutDirection = new Point3d();
                        trace.GetConnCpIdDirection(cpIndex, ref cpOutDirection);
                        if (!cpOutDirection.IsZeroLength)
                        {
                            // The tilt axis is the horizontal perpendicular of the connection
                            // direction, so the fitting tips along the route.
                            var dir90 = new Point3d(-cpOutDirection.Y, cpOutDirection.X, z: 0).Normalize();
                            // Slope rate is rise over run, so a rate of 0.1 gives a tilt of about
                            // 5.7 degrees, applied with the opposite sign.
                            var alpha = -Math.Atan(traceSl.SlopeRate);
                            rotationMatrix.SetToRotation(alpha, dir90);
                        }
                    }
                }
            }

            return rotationMatrix;
        }

        #endregion
    }
}
