/*
 * Creates drawing objects inside a network and changes the data type of existing ones. These
 * objects are general objects built from UGO data, user-drawn connectors, connectors rebuilt from
 * a picked curve, fittings, contours, text, block objects and complex objects. Most paths follow
 * one sequence: a creator component returns a wrapper (null means nothing is created),
 * net.ObjectFactory.CreateWo binds that wrapper to a node whose type comes from the UGO type
 * table, and then the creation notifier is raised and the node saved. Contour settings kept on
 * this instance (circle size, rectangle flag, circle visibility) apply to every contour created
 * afterwards. Rebuilding connectors from a curve merges line-only segments and erases them from
 * the drawing as they are read.
 */
using JetBrains.Annotations;
using Prisarix.Acad.Events;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Extensions;
using Prisarix.Extensions;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Objects;

namespace Prisarix.Acad.Module
{
    /// <summary>
    /// The same instance serves both the object factory and the fitting creator interfaces, so the
    /// settings held here are shared by both roles.
    /// </summary>
    [Component]
    internal sealed class WoObjectFactory : IWoObjectFactory, IWoFittingCreator
    {
       #region Private fields

      private readonly IPropertyGridService _propertyGridService;
      private readonly IWoCreatorComponent _woCreatorComponent;
      private readonly IUgoTypes _ugoTypesComponent;
      private readonly IObjectCreatorNotifier _objectCreatorNotifier;
      /// <summary>
      /// This is the only dependency the constructor accepts as null; it is stored without a check.
      /// </summary>
      private readonly IDatabaseProxyComponent _dbProxyComponent;
      private readonly IWoFactory _acadServicesWoFactory;
      private readonly IAcadReportService _reportService;
      private readonly ICwCadDrawManager _cwCadDrawManager;
      private readonly IObjectDefaultDataSetterContainer _defaultDataSetter;
      private readonly IScaledSelectionService _acadServicesScaledSelection;
       /// <summary>
       /// Joins the connection points of neighbouring connectors built from one curve.
       /// </summary>
       private readonly IAcadWoLinker _linker;

       #endregion

      #region .ctor

      /// <summary>
      /// Every dependency except dbProxyComponent is checked for null, including linker, and a
      /// check fails before any field is assigned.
      /// </summary>
      public WoObjectFactory([NotNull] IPropertyGridService propertyGridService,
           [NotNull] IWoCreatorComponent woCreatorComponent,
           [NotNull] IUgoTypes ugoTypesComponent,
           [NotNull] IObjectCreatorNotifier objectCreatorNotifier,
           [CanBeNull] IDatabaseProxyComponent dbProxyComponent,
           [NotNull] IWoFactory acadServicesWoFactory,
           [NotNull] IAcadReportService reportService,
           [NotNull] IObjectDefaultDataSetterContainer defaultDataSetter,
           [NotNull] IScaledSelectionService acadServicesScaledSelection,
           [NotNull] ICwCadDrawManager cwCadDrawManager,
           IAcadWoLinker linker)
      {
         Guard.ThrowIf.Argument.IsNull(linker, nameof(linker));
         Guard.ThrowIf.Argument.IsNull(cwCadDrawManager, nameof(cwCadDrawManager));
         Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, nameof(acadServicesScaledSelection));
         Guard.ThrowIf.Argument.IsNull(propertyGridService, nameof(propertyGridService));
         Guard.ThrowIf.Argument.IsNull(woCreatorComponent, nameof(woCreatorComponent));
         Guard.ThrowIf.Argument.IsNull(ugoTypesComponent, nameof(ugoTypesComponent));
         Guard.ThrowIf.Argument.IsNull(objectCreatorNotifier, nameof(objectCreatorNotifier));
         Guard.ThrowIf.Argument.IsNull(acadServicesWoFactory, nameof(acadServicesWoFactory));
         Guard.ThrowIf.Argument.IsNull(acadServicesWoFactory, nameof(acadServicesWoFactory));
         Guard.ThrowIf.Argument.IsNull(reportService, nameof(reportService));
         Guard.ThrowIf.Argument.IsNull(defaultDataSetter, nameof(defaultDataSetter));

         _propertyGridService = propertyGridService;
         _woCreatorComponent = woCreatorComponent;
         _ugoTypesComponent = ugoTypesComponent;
         _objectCreatorNotifier = objectCreatorNotifier;
         _dbProxyComponent = dbProxyComponent;
         _acadServicesWoFactory = acadServicesWoFactory;
         _reportService = reportService;
         _defaultDataSetter = defaultDataSetter;
         _acadServicesScaledSelection = acadServicesScaledSelection;
         _cwCadDrawManager = cwCadDrawManager;
         _linker = linker;
      }

      #endregion

      #region Properties

      /// <summary>
      /// Список ид элементов, которые будут создаваться принудительно.
      /// Используется генератором
      /// </summary>
      public List<Type> ForcedModifierTypes { get; } = new List<Type>();

        /// <summary>
        /// When false, each contour created afterwards has IsCircleNote cleared. When true, the
        /// contour keeps whatever value its creation gave it.
        /// </summary>
        public bool IsShowContourCircleOnCreate { get; set; } = true;

        #endregion

        #region IWoObjectCreator Members

        /// <summary>
        /// Forwards directly to the creator component; this class keeps no list of rotation mode
        /// types of its own.
        /// </summary>
        public void AddRotationModeType(Type rotationType)
      {
         _woCreatorComponent.AddRotationModeType(rotationType);
      }

        /// <summary>
        /// Read through from the creator component on each access, so the ConnDataId used by
        /// connector creation follows any change made there.
        /// </summary>
        public WoDataCreatorInfo WoDataSettings
        {
           get { return _woCreatorComponent.WoDataSettings; }
        }

        /// <summary>
        /// Создает объект и сохраняет его
        /// </summary>
        /// <param name="net">Менеджер сети</param>
        /// <param name="ugoData">Данные о создаваемом объекте</param>
        /// <param name="drawByUser">Создавать объект путем рисования мышкой</param>
        /// <returns>Объект ACAD</returns>
        public GlobalId CreateObject([NotNull] IAcadNet net, WoUgoData ugoData, Action<IWsWoWrapper> woParamSetter, bool drawByUser)
      {
            // With drawByUser set, the object is drawn through user input; otherwise an empty
            // object is made from ugoData. A null wrapper returns a default GlobalId instead of
            // failing.
            IWsWoWrapper wrapper = drawByUser ? _woCreatorComponent.CreateObject(ugoData) : _woCreatorComponent.CreateEmptyObject(ugoData);
            if (wrapper == null) return new GlobalId();

            Type objTypeWasFound = null;
            // An id of -1 means no element type. Any exception from the lookup is swallowed and
            // leaves the type null, so only the param setter is applied to the bare wrapper.
            if (ugoData.UgoElemTypeId != -1)
            {
               try
               {
                  objTypeWasFound = _ugoTypesComponent.GetTypeById(ugoData.UgoElemTypeId);
               }
               catch (Exception) { }
            }

            using (wrapper)
            {
                // Unlike the node-returning overloads, this path does not raise the creation
                // notifier and does not save. The global id is read inside the using block, before
                // the wrapper is disposed.
                if (objTypeWasFound != null)
                    net.ObjectFactory.CreateWo(objTypeWasFound, wrapper, woParamSetter);
                else
                    woParamSetter?.Invoke(wrapper);
                return wrapper.GlbId;
            }
         }

        /// <summary>
        /// Создать объект.
        /// </summary>
        /// <param name="net">Менеджер сети</param>
        /// <param name="ugoData">Данные о создаваемом объекте</param>
        /// <param name="objType">Тип создаваемого объекта</param>
        /// <param name="woParamSetter">Действия с параметрами создаваемого объекта</param>
        /// <param name="drawByUser">Создавать объект путем рисования мышкой</param>
        /// <returns>Созданный объект</returns>
        public IAcadNode CreateObject(IAcadNet net, WoUgoData ugoData, Type objType, Action<IWsWoWrapper> woParamSetter, bool drawByUser)
        {
            // Chooses the wrapper the same way as the GlobalId overload. The node is then built
            // with the caller's type, and the private CreateObject notifies and saves it.
            var wrapper = drawByUser
                ? _woCreatorComponent.CreateObject(ugoData)
                : _woCreatorComponent.CreateEmptyObject(ugoData);
            return CreateObject(net, wrapper, objType, woParamSetter);
        }

        /// <summary>
        /// Создать объект.
        /// Плюс еще поместить его в заданную точку pos
        /// </summary>
        /// <param name="net">Менеджер сети</param>
        /// <param name="ugoId">Данные о создаваемом объекте</param>
        /// <param name="objType">Тип создаваемого объекта</param>
        /// <param name="pos">Позиция</param>
        /// <returns>Созданный объект</returns>
        public IAcadNode CreateObject(IAcadNet net, ObjectId ugoId, Type objType, Point3d pos, double rotAngle, Point3d rotAxeVector)
        {
            var wrapper = _woCreatorComponent.CreateEmptyObject(ugoId, objType);
            // Inside the setter, the position is applied before the rotation, and both run during
            // CreateWo, ahead of the scale refresh and the save in the private overload.
            return CreateObject(net, wrapper, objType, wrapper =>
            {
                wrapper.WoElement.Center = pos;
                wrapper.WoElement.RotateElement(rotAngle, rotAxeVector);
            });
        }

      public T CreateObject<T>(IAcadNet net, ObjectId ugoId, Point3d pos, double rotAngle, Point3d rotAxeVector) where T : AcadNode
      {
         // Throws when the created node is null or is not a T, for example when the creator
         // returned no wrapper.
         var result = CreateObject(net, ugoId, typeof(T), pos, rotAngle, rotAxeVector) as T;
         Guard.ThrowIf.Variable.IsNull(result, nameof(result));
         return result;
      }

        public IAcadNode CreateObject(IAcadNet net, WoUgoData ugoData, Type objType, Point3d pos, double rotAngle = 0, Point3d rotAxeVector = default)
        {
            // The wrapper is always created empty here; there is no drawing path.
            var wrapper = _woCreatorComponent.CreateEmptyObject(ugoData);
            return CreateObject(net, wrapper, objType, wrapper =>
            {
                wrapper.WoElement.Center = pos;
                // Without an angle (a caller that gives only the position) the object keeps its own rotation.
                if (rotAngle != 0)
                {
                    wrapper.WoElement.RotateElement(rotAngle, rotAxeVector);
                }
            });
        }

        /// <summary>
        /// No setter is passed, so only the scale refresh in the private overload touches the
        /// wrapper.
        /// </summary>
        public IAcadNode CreateObject(IAcadNet net, ObjectId ugoId, Type objType)
        {
            // An empty object of the UGO, left where the UGO puts it; the caller places it.
            return CreateObject(net, _woCreatorComponent.CreateEmptyObject(ugoId, objType), objType, null);
        }

        /// <summary>
        /// Shared tail of the node-returning CreateObject overloads. A missing wrapper gives null.
        /// Otherwise the node is built while the wrapper is alive, and the notify and save steps
        /// run after the using block has disposed it.
        /// </summary>
        private IAcadNode CreateObject(IAcadNet net, IWsWoWrapper wo, Type objType, Action<IWsWoWrapper> woParamSetter)
        {
            if (wo == null) return null;

            IAcadNode newObj;
            using (wo)
            {
                newObj = net.ObjectFactory.CreateWo(objType, wo, wrapper =>
                                                                    {
                                                                        woParamSetter?.Invoke(wrapper);
                                                                        // Assigning ScaleFactor to itself runs its setter
                                                                        // again with the current value, after the caller's
                                                                        // own changes have been applied.
                                                                        wrapper.ScaleFactor = wrapper.ScaleFactor;
                                                                    });
            }

            _objectCreatorNotifier.InvokeObjectsCreated(new List<IAcadObject> { newObj }, ObjectCreationMode.Default);

            newObj.Save();

            return newObj;
        }

        /// <summary>
        /// Создать связь
        /// </summary>
        /// <param name="net">Менеджер сети</param>
        /// <param name="objType">Тип создаваемого объекта</param>
        /// <param name="woParamSetter">Действия с параметрами создаваемого объекта</param>
        /// <param name="drawByUser">Создавать объект путем рисования мышкой</param>
        /// <returns>Созданный объект</returns>
        public IAcadNode CreateConnector(IAcadNet net, Type objType, Action<IWsWoWrapper> woParamSetter = null, bool drawByUser = true)
        {
            // drawByUser decides whether the user draws the connector or an empty one is made.
            var wrapper = _woCreatorComponent.CreateConnector(objType, drawByUser);
            if (wrapper == null) return null; //пользователь не закончил рисование связи, сделал это скриптом

            IAcadNode newObj;

            using (wrapper)
            {
                // Unlike the private CreateObject, notification and save happen here while the
                // wrapper is still inside its using block.
                newObj = net.ObjectFactory.CreateWo(objType, wrapper, woParamSetter);
                _objectCreatorNotifier.InvokeObjectsCreated(new List<IAcadObject> { newObj }, ObjectCreationMode.Default);

                newObj.Save();
                return newObj;
            }
        }

      public IAcadNode CreateConnector(IAcadNet net)
      {
         // The connector type comes from the configured ConnDataId. A null type ends with null
         // before the user is asked to draw anything.
         var objType = _ugoTypesComponent.GetTypeById(WoDataSettings.ConnDataId);
         if (objType == null) 
             return null;

         var wrapper = _woCreatorComponent.CreateConnector(objType, true);
         if (wrapper == null) return null; //пользователь не закончил рисование связи, сделал это скриптом

         using (wrapper)
         {
             // SelectDbConnector resolves the type again from ConnDataId; objType above only gates
             // the call and drives the drawing. A null node is neither notified nor saved.
             var newObj = SelectDbConnector(net, wrapper);
             if (newObj != null)
             {
                _objectCreatorNotifier.InvokeObjectsCreated(new List<IAcadObject> { newObj }, ObjectCreationMode.Default);
                 newObj.Save();
             }
            return newObj;
         }
        }

        /// <summary>
        /// Makes a connector wrapper without user drawing and binds a node to it. The wrapper is
        /// returned undisposed and no notification is raised. In CreateConnectorsBySegments, the
        /// wrapper that reaches it through GetWo is disposed by its using block.
        /// </summary>
        public IWsWoWrapper AddEmptyConnector(IAcadNet net)
        {
            var objType = _ugoTypesComponent.GetTypeById(WoDataSettings.ConnDataId);
            var wrapper = _woCreatorComponent.CreateConnector(objType, false);
            if (wrapper == null) return null; //пользователь не закончил рисование связи, сделал это скриптом

            net.ObjectFactory.CreateWo(objType, wrapper);
            return wrapper;
        }

      /// <summary>
      /// создает коннектор по кривой.Найохдит кривую и разбивает на сегменты.
      /// </summary>
      /// <param name="net">менеджер сетей</param>
      /// <returns>массив созданых элементов </returns>
      public ConstantList<IAcadNode> CreateCurveConnector([NotNull] IAcadNet net)
      {
         // Nothing picked, a failed explode and an empty segment list all return an empty list
         // rather than null.
         var curveId = _acadServicesScaledSelection.SelectCurve();
         if (curveId.IsNull) return ConstantList<IAcadNode>.Empty;

         var ret = _cwCadDrawManager.ExplodeCurveAndGetSegments(curveId, out var segments);
         if ((ret != ErrCode.Ok) || segments == null || segments.IsEmpty()) return ConstantList<IAcadNode>.Empty;

         // linkSegments takes its default of true, so consecutive connectors are linked.
         return CreateConnectorsBySegments(net, segments);
      }

      /// <summary>
      /// Creates the connectors of one picked curve, linked to each other only when
      /// <paramref name="linkSegments"/> is set. A cancelled pick, a failed explode or a curve that
      /// gave no connector returns null, so a caller may repeat until the user stops.
      /// </summary>
      public IAcadNode CreateCurveConnector([NotNull] IAcadNet net, bool linkSegments)
      {
         var curveId = _acadServicesScaledSelection.SelectCurve();
         if (curveId.IsNull) return null;

         var ret = _cwCadDrawManager.ExplodeCurveAndGetSegments(curveId, out var segments);
         if ((ret != ErrCode.Ok) || segments == null || segments.IsEmpty()) return null;

         var connectors = CreateConnectorsBySegments(net, segments, linkSegments);
         // Only the last connector created is returned. For example, a curve that yields three
         // connectors returns the third; zero connectors give null.
         return connectors.Count == 0 ? null : connectors[connectors.Count - 1];
      }

      /// <summary>
      /// Walks the exploded segments in order. Runs of line-only curves are merged into one
      /// connector, and any other segment becomes a curve connector. For example, [line, line, C,
      /// line], where C is not reported as line-only, gives three connectors: one for 0–1, one for
      /// C at 2 and one for 3.
      /// </summary>
      private ConstantList<IAcadNode> CreateConnectorsBySegments([NotNull] IAcadNet net, [NotNull] IReadOnlyList<ObjectId> segments, bool linkSegments = true)
      {
         var newConnectors = new List<IAcadNode>(segments.Count); // Новые созданные элементы
         IAcadNode prevConnector = null;

         for (var i = 0; i < segments.Count; i++)
         {
            var wo = GetWo(segments, i, net,out var endIndex);
            // GetWo reports the last index it consumed; the for loop's increment then moves past
            // the run, so no segment is read twice.
            i = endIndex;
            // A skipped piece leaves prevConnector unchanged, so the next connector links to the
            // last one actually created before the gap.
            if (wo == null)
               continue;

            using (wo)
            {
               var newObj = SelectDbConnector(net,wo);

               if (newObj == null) continue;

               _objectCreatorNotifier.InvokeObjectsCreated(new List<IAcadObject> { newObj }, ObjectCreationMode.Default);
                                                                                        
                  // Each connector is saved before it is linked to its predecessor.
                  newObj.Save();
                    newConnectors.Add(newObj);

                    // Установка связей между соседними сегментами
                    if (linkSegments && prevConnector != null)
                        LinkConnectors(prevConnector, newObj);
                   // prevConnector is set only for created connectors, so linking always pairs
                   // consecutive successful ones.
                   prevConnector = newObj;
                }
            }

         return newConnectors.ToConstantList();
      }

      [CanBeNull]
      private IWsWoWrapper GetWo([NotNull] IReadOnlyList<ObjectId> segments,int startIndex, [NotNull] IAcadNet net, out int endIndex)
      {
         // For a piece that is not merged, endIndex equals startIndex.
         endIndex = startIndex;
         var id = segments[startIndex];
         if (_cwCadDrawManager.TryGetVerticesIfCurveContainsOnlyLines(id, out var vertices) && vertices != null)
         {
            // Собираем кривые, в которых нет дуг (line, polyline, spline)
            var lineMap = new List<Point3d>(vertices);

            // Удаляем сегменты с чертежа
            _cwCadDrawManager.EraseEntity(id);
            // Stops at the last segment or at the first one that is not line-only. That segment is
            // left for the next call from the loop.
            while (endIndex < segments.Count - 1 && _cwCadDrawManager.TryGetVerticesIfCurveContainsOnlyLines(segments[endIndex + 1], out vertices) && vertices != null)
            {
               // Every incoming point is compared with the last point kept, within 1e-05, so a
               // shared joint appears once. For example, (0,0)-(10,0) followed by (10,0)-(10,5)
               // gives three points.
               foreach (Point3d point in vertices)
               {
                  // Пытаемся не добавлять конец последней кривой и начало этой, т.к конец последней = началу этой
                  if(!(point.Equals(lineMap.Last(), 1e-05)))
                     lineMap.Add(point);
               }
               endIndex++;

               // Удаляем сегменты с чертежа
               _cwCadDrawManager.EraseEntity(segments[endIndex]);
            }

            // По разбитой кривой (список точек) создаем коннектор
            return CreateConnectorByCurve(net, (ReadOnlyList<Point3d>)lineMap);
         }

         // A segment with arcs is passed by its id to the creator component. The vertex list
         // gathered above is not used for it.
         return _woCreatorComponent.AddCurveConnector(id);
      }

      /// <summary>
      /// For each visible connection point of firstNode, finds the point of secondNode at the same
      /// position and links the pair. A negative index means no match and is skipped, so nodes that
      /// don't share an end get no link.
      /// </summary>
      private void LinkConnectors([NotNull] IAcadNode firstNode, [NotNull] IAcadNode secondNode)
      {
         foreach (var cpIndexFirst in firstNode.GetConnPointList(ConnectionType.VisibleConnectionPoint))
         {
            var firstPosition = firstNode.GetCpPosition(cpIndexFirst);
            var cpIndexSecond = secondNode.GetCpIndexByPosition(firstPosition);
            if (cpIndexSecond < 0) continue;

            _linker.MakeLink(firstNode.AcId, cpIndexFirst, secondNode.AcId, cpIndexSecond);
         }
      }

      /// <summary>
      /// По кривой построить коннектор
      /// </summary>
      /// <param name="net">менеджер сетей</param>
      /// <param name="vertices">Вершины кривой</param>
      /// <returns>ВОррапер к коннектору</returns>
      [CanBeNull]
      private IWsWoWrapper CreateConnectorByCurve([NotNull] IAcadNet net, ReadOnlyList<Point3d> vertices)
      {
         // A connector needs a start and an end point, so a single vertex gives null.
         if (vertices.Count < 2) return null;

         var wrapper = AddEmptyConnector(net);
         if (wrapper == null) return null;
         // The points are written between Open and Close. Indexes 0 and 1 are assigned directly,
         // and each further vertex is inserted at its own index, so four vertices set [0] and [1]
         // and insert at 2 and 3.
         wrapper.Open();
            // Присваиваем точки, полученные из разбиения кривой
            wrapper.WoConnector[0] = vertices[0];
            wrapper.WoConnector[1] = vertices[1];

            // Если больше двух точек - добавляем их
            for (var i = 2; i < vertices.Count; i++)
               wrapper.WoConnector.Insert(i, vertices[i]);

            wrapper.Close();
         // Returned closed but not disposed; the caller owns its disposal.
         return wrapper;
         }

        /// <summary>
        /// Создать углы
        /// </summary>
        /// <param name="net">Менеджер сети</param>
        /// <param name="ugoData">Ссулка на данные элемента</param>
        /// <returns>Угол</returns>
        public IAcadNode CreateFitting([NotNull] IAcadNet net, WoUgoData ugoData)
        {
           Guard.ThrowIf.Argument.IsNull(net,nameof(net));

           // The type is looked up before the wrapper exists. The fitting is placed by user input
           // (AddFitting with true), so no Center is set here.
           var fittType = _ugoTypesComponent.GetTypeById(ugoData.UgoElemTypeId);
            using (var wrapper = _woCreatorComponent.AddFitting(true,ugoData))
            {
                if (wrapper == null) return null;

                IAcadNode newObj = net.ObjectFactory.CreateWo(fittType, wrapper);
                _objectCreatorNotifier.InvokeObjectsCreated(new List<IAcadObject> { newObj }, ObjectCreationMode.Default);

                newObj.Save();
                return newObj;
            }
        }

        /// <summary>
        /// Создать углы
        /// </summary>
        /// <param name="net">Менеджер сети</param>
        /// <param name="point">Где создаем угол</param>
        /// <param name="ugoData">Данные об угле</param>
        /// <returns>Угол</returns>
        public IAcadNode CreateFitting([NotNull] IAcadNet net, Point3d point, WoUgoData ugoData)
        {
         Guard.ThrowIf.Argument.IsNull(net,nameof(net));
         // The result of the lookup is passed on unchecked; the called overload throws if it is
         // null.
         var fittType = _ugoTypesComponent.GetTypeById(ugoData.UgoElemTypeId);

         return CreateFitting(net, point, fittType, ugoData);
        }

        /// <summary>
        /// Создать углы
        /// </summary>
        /// <param name="net">Менеджер сети</param>
        /// <param name="point">Где создаем угол</param>
        /// <param name="fittType">Тип обьекта</param>
        /// <param name="ugoData">Данные об обьекте</param>
        /// <returns>Угол</returns>
        public IAcadNode CreateFitting([NotNull] IAcadNet net, Point3d point, Type fittType, WoUgoData ugoData)
        {
            // fittType and net are guarded; ugoData is not.
            Guard.ThrowIf.Argument.IsNull(fittType, nameof(fittType));
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));

            // AddFitting with false takes no user input. The fitting's position comes only from
            // the setter that assigns Center = point.
            using (var wrapper = _woCreatorComponent.AddFitting(false, ugoData))
            {
                if (wrapper == null) return null;

                var newObj = net.ObjectFactory.CreateWo(fittType, wrapper, woWrapper => woWrapper.WoElement.Center = point);
                _objectCreatorNotifier.InvokeObjectsCreated(new List<IAcadObject> { newObj }, ObjectCreationMode.Default);

                newObj.Save();
                return newObj;
            }
        }

        public T CreateContour<T>(IAcadNet net) where T : class, IAcadContour
        {
            // The contour is drawn through user input. The notifier is raised here because the
            // private CreateContour does not raise it.
            var contour = CreateContour<T>(net, true);
            if (contour != null)
                _objectCreatorNotifier.InvokeObjectsCreated(new List<IAcadObject> { contour }, ObjectCreationMode.Default);
            return contour;
        }

        /// <summary>
        /// Создаем контур по кординатам
        /// </summary>
        /// <param name="net">Менеджер сети</param>
        /// <param name="points">Координаты точек </param>
        /// <returns>Новый контур</returns>
        public TI CreateContour<T, TI>(IAcadNet net, List<Point3d> points)
            where T : class, IAcadContour where TI : class, IAcadContour
        {
            // Gives null when the created T is not also a TI.
            return CreateContour<T>(net, points) as TI;
        }

      public T CreateContour<T>(IAcadNet net, List<Point3d> points) where T : class, IAcadContour
      {
         // The contour is created without user input. Its vertices are then written through a
         // second wrapper opened on its AcId.
         var contour = CreateContour<T>(net, false);
         if (contour == null)
            return null;

         using (var wrapper = _acadServicesWoFactory.NewWsWoWrapper())
         {
            wrapper.WorkWith(contour.AcId);
            wrapper.Open();

            //Сначала контур создаем с центром круга в начале координат
            wrapper.WoContour.ContourCirclePosition = points[0];

            for (int i = 0; i < points.Count; i++)
            {
               var point = points[i];
               // Vertices are added at index i in list order. For example, three points give
               // vertices 0, 1 and 2, with the circle at the first point.
               wrapper.WoContour.ContourAddVertex(i, point);
            }
            contour.Attach(wrapper);
            wrapper.Close();
         }

         // This is the only notification for this path, raised after the vertex wrapper is closed
         // and disposed.
         _objectCreatorNotifier.InvokeObjectsCreated(new List<IAcadObject> { contour }, ObjectCreationMode.Default);
         return contour;
      }

      /// <summary>
      /// Both the type id and the data type name come from T. byUserInput chooses between drawing
      /// and no input. Creation settings are then copied from this instance, the text height is
      /// taken from the report service, and the contour is saved with SaveMe. No notification is
      /// raised here.
      /// </summary>
      private T CreateContour<T>(IAcadNet net, bool byUserInput) where T : class, IAcadContour
      {
         int typeID = _ugoTypesComponent.GetTypeId(typeof(T));
         var dataTypeName = typeof(T).Name;
         T newObj;

         using (var wrapper = _woCreatorComponent.CreateContour(dataTypeName, typeID, byUserInput))
         {
            if (wrapper == null) return null;
            // A node that is not a T gives null before any settings are applied.
            newObj = net.ObjectFactory.CreateWo(typeof(T), wrapper) as T;
            if (newObj == null) return null;
         }

         // Only a false setting acts; when the setting is true, the contour keeps its own
         // IsCircleNote value.
         if (!IsShowContourCircleOnCreate)
            newObj.IsCircleNote = false;
         newObj.CircleSize = CircleSize;
         newObj.IsRectOnPlan = IsRectOnContour;
         newObj.TextSize = _reportService.GetTextHeight(AcadContour.CircleTextStyle);
         newObj.SaveMe();
         return newObj;
      }

      /// <summary>
      /// Создать текстовый элемент
      /// </summary>
      /// <param name="net">Менеджер сети</param>
      /// <returns>Текстовый элемент </returns>
        public T CreateTextElement<T>(IAcadNet net) where T:AcadTextElement
        {
            // The type id and data type name come from T. The creator component builds the
            // element, and AfterCreateTextAction then runs the text handlers.
            int typeId = _ugoTypesComponent.GetTypeId(typeof(T));
            var dataTypeName = typeof (T).Name;
            T newObj;
            using (var wrapper = _woCreatorComponent.CreateTextElement(dataTypeName, typeId))
            {
               if (wrapper == null) 
                   return default(T);
                newObj = net.ObjectFactory.CreateWo(typeof(T), wrapper) as T;
            }
            if(newObj!=null)
                AfterCreateTextAction(newObj);

            return newObj;
        }

        /// <summary>
        /// Создать текстовый элемент
        /// </summary>
        /// <param name="net">Менеджер сети</param>
        /// <param name="pos">Позиция</param>
        /// <param name="text">Текст</param>
        /// <returns>Текстовый элемент </returns>
        public T CreateTextElement<T>(IAcadNet net, Point3d pos, string text) where T : AcadTextElement
        {
            int typeId = _ugoTypesComponent.GetTypeId(typeof(T));
            var dataTypeName = typeof(T).Name;
            T newObj;
            // The element is created at zero coordinates and then moved to pos. The text is set
            // and the view refreshed. No notifier is raised and no property grid is shown on this
            // path.
            using (var wrapper = _woCreatorComponent.CreateTextElementInZeroCoords(dataTypeName, typeId))
            {
                if (wrapper == null) return null;
                newObj = net.ObjectFactory.CreateWo(typeof(T), wrapper) as T;
            }
            if (newObj != null)
            {
                newObj.MoveToPosition(pos);
                newObj.Text = text;
                newObj.UpdateView(false);
            }
            return newObj;
        }

        /// <summary>
        /// Действия после создания текстового объекта
        /// </summary>
        /// <typeparam name="T">Тип объекта</typeparam>
        /// <param name="newObj">Текстовый объект</param>
        public void AfterCreateTextAction<T>(T newObj) where T: AcadTextElement
        {
            // The text is captured before the handlers run. If a handler changed it, the element
            // is only redrawn. If the text is unchanged, the property grid opens for the element
            // instead.
            var oldText = newObj.Text;
            _objectCreatorNotifier.InvokeTextObjectCreated(newObj);
            //Если в результате в обработчике был изменен текст, надо перерисоваться
            if (newObj.Text == oldText)
                _propertyGridService.ShowPropGridAcadObject(newObj);
            else
                newObj.UpdateView(false);
        }

      /// <summary>
      /// The four block lists are passed straight to the creator component. No notifier is raised
      /// and no save is made; the caller gets the node bound to the wrapper.
      /// </summary>
      public IAcadNode CreateBlockObject(IAcadNet net, Type classType, List<string> blockNames, List<ObjectId> blockIds,
                                          List<ObjectId> blockDatas, List<Point3d> blockPositions)
      {
         int typeId = _ugoTypesComponent.GetTypeId(classType);
         var dataTypeName = classType.Name;
         IAcadNode newObj;
         using (var wrapper = _woCreatorComponent.CreateBlockObject(dataTypeName, typeId, blockNames, blockIds, blockDatas, blockPositions))
         {
            if (wrapper == null) return null;
            newObj = net.ObjectFactory.CreateWo(classType, wrapper);
         };

         return newObj;
      }

        /// <summary>
        /// Вставить набор блоков в указанную точку.
        /// То, что они вставляются как есть, т.е. выгруженные при передаче данных блоки останутся такими же,
        /// никаких выгрузок/загрузок использоваться не будет.
        /// </summary>
        /// <param name="net">Менеджер сетей</param>
        /// <param name="classType">Тип создаваемого элемента логического слоя</param>
        /// <param name="blockNames">Массив имен блоков</param>
        /// <param name="blockIds">Массив ИД блоков</param>
        /// <param name="blockDatas">Массив ИД данных блоков</param>
        /// <param name="blockPositions">Массив позиций блоков</param>
        /// <param name="center">Точка вставки</param>
        /// <returns>Созданный объект, представляющий созданный фрагмент</returns>
        public IAcadNode PlaceBlockObject(IAcadNet net, Type classType,
                                          [NotNull] List<string> blockNames,
                                          [NotNull] List<ObjectId> blockIds,
                                          [NotNull] List<ObjectId> blockDatas,
                                          [NotNull] List<Point3d> blockPositions,
                                          [NotNull] Point3d center)

        {
            // Unlike CreateBlockObject, every argument except center is guarded, and center is
            // passed as the insertion point.
            Guard.ThrowIf.Argument.IsNull(net, "net");
            Guard.ThrowIf.Argument.IsNull(classType, "classType");
            Guard.ThrowIf.Argument.IsNull(blockNames, "blockNames");
            Guard.ThrowIf.Argument.IsNull(blockIds, "blockIds");
            Guard.ThrowIf.Argument.IsNull(blockDatas, "blockDatas");
            Guard.ThrowIf.Argument.IsNull(blockPositions, "blockPositions");


            int typeId = _ugoTypesComponent.GetTypeId(classType);
            using (var wrapper = _woCreatorComponent.PlaceBlockObject(classType.Name, typeId, blockNames, blockIds, blockDatas, blockPositions, center))
            {
               // A null wrapper gives null. As in CreateBlockObject, no notification is raised.
               return wrapper == null ? null : net.ObjectFactory.CreateWo(classType, wrapper);  
            }
        }

        /// <summary>
        /// Создать отметку
        /// </summary>
        /// <param name="net">Сеть</param>
        /// <param name="classType">Тип элемента</param>
        /// <returns>Объект</returns>
        public IAcadNode CreateDotField(IAcadNet net, Type classType)
        {
            // Only the type id reaches the creator component. The notifier is raised after the
            // wrapper is disposed, and the node is not saved here.
            int typeId = _ugoTypesComponent.GetTypeId(classType);
            IAcadNode newObj;
            using (var wrapper = _woCreatorComponent.CreateDotField(typeId))
            {
                if (wrapper == null) return null;
                newObj = net.ObjectFactory.CreateWo(classType, wrapper);
            }
            _objectCreatorNotifier.InvokeObjectsCreated(new List<IAcadObject> { newObj }, ObjectCreationMode.Default);

            return newObj;
        }

        public T CreateComplexElement<T>(IAcadNet net, List<ObjectId> subObjIds, Point3d pos) where T : class, IAcadNode
        {
            // An empty list gives null here; the overload that takes no ids creates an empty
            // complex instead.
            if (subObjIds.Count <= 0)
                return null;
            return CreateComplexElementPrivate<T>(net, subObjIds, pos);
        }

        /// <summary>
        /// Создать сложный объект БЕЗ добавления в него элементов.
        /// </summary>
        /// <typeparam name="T">Тип создаваемого объекта</typeparam>
        /// <param name="net">Сеть ACAD</param>
        /// <returns>Созданный сложный объект</returns>
        public T CreateComplexElement<T>(IAcadNet net, Point3d pos) where T: class, IAcadNode
        {
           return CreateComplexElementPrivate<T>(net, new List<ObjectId>(), pos);
        }

        private T CreateComplexElementPrivate<T>(IAcadNet net, List<ObjectId> subObjIds, Point3d pos) where T : class, IAcadNode
        {
           // A node that is not a T gives null.
           return CreateComplexElement(net, typeof(T), subObjIds, pos) as T;
        }

      /// <summary>
      /// Inside the setter, the steps run in this order: the complex is initialised, the data type
      /// is set, the centre is placed at pos and the move is processed, and then sub-objects are
      /// added. Any exception thrown while creating is logged and gives null. No notification and
      /// no save follow.
      /// </summary>
      public IAcadNode CreateComplexElement(IAcadNet net, Type type, List<ObjectId> subObjIds, Point3d pos)
        {
         var dataTypeName = type.Name;
         var typeId = _ugoTypesComponent.GetTypeId(type);
         IAcadNode newObj;
            using (var wrapper = _woCreatorComponent.CreateEmptyComplex(typeId))
            {
               try
                {
                    newObj = net.ObjectFactory.CreateWo(type, wrapper, wrapper =>
                    {
                        wrapper.WoComplex.InitComplexCreate();
                        if (!string.IsNullOrEmpty(dataTypeName))
                           wrapper.SetDataType(dataTypeName);

                        wrapper.WoComplex.ComplexCenter = pos;
                        wrapper.WoComplex.ProcessComplexMove();

                        //Добавляем объекты в сложный объект
                        foreach (var objId in subObjIds.Where(t => !t.IsNull))
                            wrapper.WoComplex.AddObjectToComplex(objId);
                    });
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e);
                    return null;
                }
            }


            return newObj;
        }

      /// <summary>
      /// A plain AcadComplex keeps typeId -1 and an empty data type name, so SetDataType is
      /// skipped; a derived type gets its own id and name. No centre, no members and no
      /// notification are set here. An exception is logged and gives null, as does a node that is
      /// not an IAcadComplex.
      /// </summary>
      public IAcadComplex CreateEmptyComplex(IAcadNet net, Type type)
      {
         var dataTypeName = string.Empty;
         var typeId = -1;
         if (type != typeof(AcadComplex))
         {
            dataTypeName = type.Name;
            typeId = _ugoTypesComponent.GetTypeId(type);
         }

         using (var wrapper = _woCreatorComponent.CreateEmptyComplex(typeId))
         {
            try
            {
               return net.ObjectFactory.CreateWo(type, wrapper, wrapper => 
                                                                   {
                                                                      wrapper.WoComplex.InitComplexCreate();
                                                                      if (!string.IsNullOrEmpty(dataTypeName))
                                                                         wrapper.SetDataType(dataTypeName);  
                                                                   }) as IAcadComplex;
            }
            catch (Exception e)
            {
               ExceptionLogger.Log(e);
               return null;
            }
         }
      }

      /// <summary>
      /// Сменяет тип элемента логического слоя по его Data-типу. Сложные объекты не обрабатываются
      /// </summary>
      /// <param name="id">Глобальный Id изменяемого объекта</param>
      /// <param name="newTypeId">Новый тип объекта</param>
      public void ChangeWoType(GlobalId id, int newTypeId)
      {
         // The new id is turned into a type name. Inside one Open and Close, ChangeDataType runs
         // before ObjectDepositId is set to the same id.
         var dataTypeName = _ugoTypesComponent.GetTypeName(newTypeId);
         using (var wrapper = _acadServicesWoFactory.NewWsWoWrapper())
         {
            wrapper.WorkWith(id);
            wrapper.Open();
            wrapper.ChangeDataType(dataTypeName);
            wrapper.ObjectDepositId = newTypeId;
            wrapper.Close();
         }
      }

      public void ChangeDoType(GlobalId id, int newTypeId)
      {
         // The data part is re-initialised with the type name and -1; no deposit id is set on this
         // path.
         var dataTypeName = _ugoTypesComponent.GetTypeName(newTypeId);
         using(var doWrapper = _acadServicesWoFactory.NewWsDoWrapper())
         {
            doWrapper.WorkWith(id);
            doWrapper.Open();
            doWrapper.DsData.InitDsData(dataTypeName, -1);
            doWrapper.Close();
         }

      }

      /// <summary>
      /// Выбрать коннектор
      /// </summary>
      /// <param name="net">Имя сети ACAD</param>
      /// <param name="wo">Wo обертка</param>
      /// <returns> Выбранный объект</returns>
      [CanBeNull]
      private IAcadNode SelectDbConnector(IAcadNet net, IWsWoWrapper wo)
      {
         // The node type always comes from the configured ConnDataId, whatever the wrapper holds.
         // No notification or save is made here; the callers do that.
         if (wo == null) return null;

         var connDataId = _woCreatorComponent.WoDataSettings.ConnDataId;

         var objClassType = _ugoTypesComponent.GetTypeById(connDataId);

         return net.ObjectFactory.CreateWo(objClassType, wo);
      }

      public bool IsShowPropPageOnCreate { get; set; }

      /// <summary>
      /// Размер круга на котуре
      /// </summary>
      public double CircleSize
      {
         // Starts at 6 from the field initialiser.
         get { return _circleSize; }
         // Zero or negative values are ignored and the previous size stays. For example, setting
         // -1 after the start leaves 6.
         set { if(value > 0) _circleSize = value; }
      }

      /// <summary>
      /// Copied into IsRectOnPlan of each contour created afterwards.
      /// </summary>
      public bool IsRectOnContour { get; set; }

      #endregion

      #region IWoFittingCreator Members

      /// <summary>
      /// Only an object that opens as an AcadNode is handled. Its default data is set, then it is
      /// saved, and only then is the notifier raised. A missing id or any other object type does
      /// nothing.
      /// </summary>
      public void SendCreatedEvent(IAcadNet net, GlobalId objId)
      {
         var obj = net.OpenObject(objId) as AcadNode;
         if (obj != null)
         {
            _defaultDataSetter.SetDefaultDataToObject(obj);

            obj.Save();

            _objectCreatorNotifier.InvokeObjectsCreated(new List<IAcadObject> { obj }, ObjectCreationMode.Default);
        }
      }

      public void CreatedObject(IAcadObject newObj)
      {
         // A null object is ignored. Otherwise the notifier is raised without a save.
         if (newObj == null)
            return;
         _objectCreatorNotifier.InvokeObjectsCreated(new List<IAcadObject> { newObj }, ObjectCreationMode.Default);
      }

      /// <summary>
      /// The circle size used for new contours until a positive value is assigned.
      /// </summary>
      private double _circleSize = 6;
      #endregion
   }
}
