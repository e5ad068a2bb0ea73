namespace Prisarix.Acad.Module
{
using Prisarix.Acad.Net;
using Prisarix.Acad.NetBuilder;
using System;
using System.Collections.Generic;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Graphic.Geometry;
using System.Windows.Controls;
using Prisarix.Graphic;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.Common.Nets;
using Prisarix.Studio.Tree;
using Prisarix.Studio;
using Prisarix;
using System.Reflection;
using Prisarix.Kit;
using Prisarix.Platform;
using Prisarix.Platform.UI;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.Common;
using System.ComponentModel;
using Prisarix.Acad.Events;

/// <summary>
/// Custom UGO creator.
/// </summary>
public interface ICustomUgoCreator
    {
        /// <summary>
        /// Создает элементы сети.
        /// </summary>
        /// <param name="ugoData">Технические данные УГО, для которого необходимо создать элементы сети.</param>
        /// <returns>Список созданных элементов сети.</returns>
        List<IAcadNode> Create(WoUgoData ugoData);
    }
    /// <summary>
    /// Creates data objects.
    /// </summary>
    public interface IDoCreatorService
    {

        /// <summary>
        /// Creates the data object from the database for net and paperId, using the handler type
        /// selType.
        /// </summary>
        AcadData CreateFromDb(IAcadNet net, Type selType, int paperId);

        /// <summary>
        /// The constraint limits T to reference types that implement IAcadData. A non-generic
        /// overload that takes a Type is also available.
        /// </summary>
        T Create<T>(IAcadNet net, int paperId) where T : class, IAcadData;

        /// <summary>
        /// Creates the data object for net and paperId, using the handler type getType.
        /// </summary>
        AcadData Create(IAcadNet net, Type getType, int paperId);
    }
    /// <summary>
    /// Creates fittings.
    /// </summary>
    public interface IFittingCreator
    {
        /// <summary>
        /// Creates a fitting in net.
        /// </summary>
        IAcadNode CreateFitting(IAcadNet net);

        /// <summary>
        /// Creates a fitting in net at point.
        /// </summary>
        IAcadNode CreateFitting(IAcadNet net, Point3d point);
    }
    /// <summary>
    /// Factory for fitting creators.
    /// </summary>
    public interface IFittingCreatorFactory
    {
        /// <summary>
        /// Returns the default fitting creator.
        /// </summary>
        IFittingCreator GetDefaultFittingCreator();

        /// <summary>
        /// fittingTypeId selects the creator. GetDefaultFittingCreator covers callers that have no
        /// type id.
        /// </summary>
        IFittingCreator GetFittingCreator(int fittingTypeId);
    }
    /// <summary>
    /// Notifies when objects are linked.
    /// </summary>
    public interface IObjectsLinkedNotifier
    {
        event EventHandler<MultipleObjectsArgs> ObjectsLinked;

        /// <summary>
        /// Implementations raise ObjectsLinked with newObjects. Subscribers receive the list
        /// through MultipleObjectsArgs.
        /// </summary>
        void InvokeObjectsLinked(IReadOnlyList<IAcadObject> newObjects);
    }
    /// <summary>
    /// Service for paper sizes.
    /// </summary>
    public interface IPaperSizeService
    {
        /// <summary>
        /// Converts size for the sheet paperId. Results differ between sheets, so the id must match
        /// the sheet where the object is drawn.
        /// </summary>
        double GetPaperSize(double size, int paperId);
    }
    /// <summary>
    /// Selects the same trace.
    /// </summary>
    public interface ISameTraceSelectionner
    {
        /// <summary>
        /// Picks, from traces, the one that matches verticalTrace.
        /// </summary>
        IAcadTrace GetSameTrace(IEnumerable<IAcadTrace> traces, IAcadObject verticalTrace);
    }
    /// <summary>
    /// Service for opening addresses.
    /// </summary>
    public interface IUrlOpenService
    {
        /// <summary>
        /// Открывает адрес в приложении браузера по умолчанию
        /// </summary>
        void Open(string url);
    }
    /// <summary>
    /// Each overload passes ugoData, which carries the technical data of the UGO, to the fitting it
    /// creates.
    /// </summary>
    internal interface IWoFittingCreator
    {
        /// <summary>
        /// Creates a fitting in net from ugoData.
        /// </summary>
        IAcadNode CreateFitting(IAcadNet net, WoUgoData ugoData);

        /// <summary>
        /// Creates a fitting in net at point from ugoData.
        /// </summary>
        IAcadNode CreateFitting(IAcadNet net, Point3d point, WoUgoData ugoData);

        /// <summary>
        /// fittType overrides the fitting type for this one call. The other overloads take it from
        /// ugoData.
        /// </summary>
        IAcadNode CreateFitting(IAcadNet net, Point3d point, Type fittType, WoUgoData ugoData);
    }
}
namespace Prisarix.Acad.Module.Tests
{
using System;
using System.Collections.Generic;
using System.Windows.Controls;

    /// <summary>
    /// Shows the document dictionary structure.
    /// </summary>
    public interface IShowDocDictionaryStructure
    {
        /// <summary>
        /// Shows the structure.
        /// </summary>
        void Show();
    }
}
namespace Prisarix.Acad.Net
{
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.NetBuilder;
using Prisarix.Acad.Objects;
using Prisarix.Graphic;
using Prisarix.Graphic.Geometry;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Quad_commands;
using Prisarix.Common.Nets;
using Prisarix.Acad.Events;
using Prisarix.Acad.VerticalStructures;
    /// <summary>
    /// Factory for CAD nets.
    /// </summary>
    public interface IAcadNetFactory
    {

        /// <summary>
        /// Creates a new net.
        /// </summary>
        IAcadNet NewNet();

        /// <summary>
        /// The handlers are called when a net loads and when its objects load.
        /// </summary>
        void OnLoadNet(EventHandler eventHandler);

        void OnLoadObjects(EventHandler eventHandler);
    }
    /// <summary>
    /// Factory for CAD objects.
    /// </summary>
    public interface IAcadObjectFactory
    {

        /// <summary>
        /// Создает объект из обработчика типа <paramref name="selType"/> и загружает в него атрибуты из
        /// базы данных и его элементы сети
        /// </summary>
        /// <param name="selType">Тип обработчика элемента сети</param>
        /// <returns>Созданноый объект</returns>
        IAcadData CreateDoFromDb(IAcadNet net, Type selType, int paperId);

        /// <summary>
        /// Создает объект из обработчика типа <typeparamref name="T"/> и загружает в него атрибуты из
        /// базы данных и его элементы сети
        /// </summary>
        /// <typeparam name="T">Тип обработчика элемента сети</typeparam>
        /// <returns>Созданный объект</returns>
        T CreateDo<T>(IAcadNet net, int paperId) where T : class, IAcadData;

        /// <summary>
        /// Создает карточку данных указанного типа
        /// </summary>
        /// <param name="net">Сеть, в которой создаётся карточка</param>
        /// <param name="doType">Тип обработчика создаваемой карточки</param>
        /// <param name="paperId">Индекс подложки</param>
        /// <returns>Созданный объект</returns>
        IAcadData CreateDo(IAcadNet net, Type doType, int paperId);

        /// <summary>
        /// Создает УГО типа <paramref name="woType"/>.
        /// Прикрепляет УГО к указанному объекту модели <paramref name="wo"/>.
        /// </summary>
        /// <param name="woType">Тип объекта для создания</param>
        /// <param name="wo">Объект модели, из которого создается УГО</param>
        /// <param name="woParamSetter">Конфигуратор объекта </param>
        /// <returns>Созданый объект</returns>
        IAcadNode CreateWo(IAcadNet net, Type woType, IWsWoWrapper wo, Action<IWsWoWrapper> woParamSetter);

        /// <summary>
        /// Removes delObj from the net.
        /// </summary>
        void Delete(IAcadObject delObj);
    }

    /// <summary>
    /// Area data of the model.
    /// </summary>
    public interface IModelAreaData
    {
        /// <summary>
        /// Attaches objects to their contours.
        /// </summary>
        void AttachObjectsToContours();

        /// <summary>
        /// Returns the objects of objType inside contour. doPaperBankLoading has no default, so
        /// each caller decides whether loading is done.
        /// </summary>
        List<IAreaObject> GetObjectsInsideArea(IAreaContour contour, Type objType, bool doPaperBankLoading);

        /// <summary>
        /// The typed form of the overload above. The constraint limits T to reference types that
        /// implement IAreaObject. Without doPaperBankLoading the objects of the contour's sheet are
        /// loaded from the paper bank first, as most callers ask.
        /// </summary>
        List<T> GetObjectsInsideArea<T>(IAreaContour contour, bool doPaperBankLoading = true) where T : class, IAreaObject;

        /// <summary>
        /// Загружает из базы площадь заданного в модели ЦГ типа, в которой находится указанная точка.
        /// </summary>
        /// <param name="pos">Позиция искомой точки</param>
        /// <param name="paperId">Индекс подложки, на котором находится точка</param>
        /// <returns>Загруженная из базы площадь в случае, если заданная точка находится в ней, либо пустую ссылку.</returns>
        T GetAreaForPoint<T>(Point3d pos, int paperId, bool doPaperBankLoading = true)
            where T : class, IAreaContour;
    }

    /// <summary>
    /// The internal form of the model area data.
    /// </summary>
    internal interface IModelAreaDataInternal : IModelAreaData
    {
        /// <summary>
        /// The property name is spelled as it is, and implementers must match it exactly.
        /// </summary>
        bool ObjectAttahed { get; set; }

        /// <summary>
        /// Stores the contours of roomType for the sheet paperId. GetCacheForPaper later returns
        /// them grouped by type.
        /// </summary>
        void CacheRoomContour(int paperId, Type roomType, List<IAreaContour> typedContoursCash);

        Dictionary<Type, List<IAreaContour>> GetCacheForPaper(int paperId);
    }
    /// <summary>
    /// Model database.
    /// </summary>
    public interface IModelDatabase
    {
        /// <summary>
        /// Returns the data object stored in table under dbId.
        /// </summary>
        Prisarix.Data.IDataObject GetDataObject(Type table, int dbId);
    }
    /// <summary>
    /// Errors of the model.
    /// </summary>
    public interface IModelErrors
    {
        /// <summary>
        /// Records an error for a child that is null in obj.
        /// </summary>
        void AddNullChildError(object obj);

        /// <summary>
        /// Checks ugoId against woObject and records any mismatch as an error. HasErrors then
        /// reflects it.
        /// </summary>
        void CheckUgo(ObjectId ugoId, IAcadNode woObject);

        /// <summary>
        /// Returns only the recorded errors of type T or of types derived from it.
        /// </summary>
        List<T> GetErrors<T>() where T : AcadNetError;

        bool HasErrors { get; }

    }
    /// <summary>
    /// Dijkstra search over the model net.
    /// </summary>
    public interface IModelNetDijkstra
    {
        /// <summary>
        /// Call this before using Algorithm or DoDijkstra.
        /// </summary>
        void Initialize();

        List<ITraceSegment> DijTraceSegments { get; }

        DijkstraAlgorithm Algorithm { get; }

        /// <summary>
        /// filterObject defaults to null, so callers that pass nothing run the search with no
        /// filter object.
        /// </summary>
        DijkstraResult DoDijkstra(IDijkstraJoint startJoint, object filterObject = null);
    }
    /// <summary>
    /// Model repository.
    /// </summary>
    public interface IModelRepository
    {
        /// <summary>
        /// NodesCount gives the number of Nodes.
        /// </summary>
        IEnumerable<INode> Nodes { get; }

        int NodesCount { get; }

        IAcadObject OpenObject(GlobalId id);

        /// <summary>
        /// deepSave chooses whether linked objects are saved too, and paperId gives the sheet the
        /// object is saved to.
        /// </summary>
        void SaveObject(IAcadObject obj, bool deepSave, int paperId);

        /// <summary>
        /// Callers should use the returned instance, because the object passed in may not be the
        /// one the repository now holds.
        /// </summary>
        IAcadObject ReloadObject(IAcadObject obj);

        void SaveMeModifiedObjects();

        bool IsUpdateMode { get; }

        /// <summary>
        /// BeginUpdate and EndUpdate are meant to be paired. IsUpdateMode reports whether a
        /// BeginUpdate is currently open.
        /// </summary>
        void BeginUpdate();

        void EndUpdate();
    }

    /// <summary>
    /// The internal form of the model repository.
    /// </summary>
    internal interface IModelRepositoryInternal : IModelRepository
    {
        /// <summary>
        /// Marks obj as modified.
        /// </summary>
        void ModifyObject(IAcadObject obj);

        /// <summary>
        /// Adds acadObject as a node of the net.
        /// </summary>
        void AddNetNode(IAcadObject acadObject);

        /// <summary>
        /// Removes obj from the net nodes.
        /// </summary>
        void RemoveNetNode(IAcadObject obj);

        /// <summary>
        /// Clears the repository.
        /// </summary>
        void Clear();

    }

    /// <summary>
    /// Vertical structure data of the model.
    /// </summary>
    public interface IModelVerticalStructData
    {
        /// <summary>
        /// Fills VerticalStructuresBuildings. Read the property after this call.
        /// </summary>
        void FillVerticalStructures();

        IEnumerable<VerticalStructuresBuilding> VerticalStructuresBuildings { get; }

    }
    /// <summary>
    /// A node of a net.
    /// </summary>
    public interface INetNode : INode
    {
        /// <summary>
        /// The net that holds this node.
        /// </summary>
        IAcadNet Net { get; }

    }


    /// <summary>
    /// Factory for net objects.
    /// </summary>
    public interface INetObjectFactory
    {
        /// <summary>
        /// Создает экземпляр объекта указанного типа
        /// </summary>
        object CreateObjectInstance(Type objType);

        /// <summary>
        /// Создает объект из обработчика типа <paramref name="selType"/> и загружает в него атрибуты из
        /// базы данных и его элементы сети
        /// </summary>
        /// <param name="selType">Тип обработчика элемента сети</param>
        /// <returns>Созданноый объект</returns>
        IAcadData CreateDoFromDb(Type selType, int paperId);

        /// <summary>
        /// Создает объект из обработчика типа <typeparamref name="T"/> и загружает в него атрибуты из
        /// базы данных и его элементы сети
        /// </summary>
        /// <typeparam name="T">Тип обработчика элемента сети</typeparam>
        /// <returns>Созданный объект</returns>
        T CreateDo<T>(int paperId) where T : class, IAcadData;

        /// <summary>
        /// Создает карточку данных указанного типа
        /// </summary>
        /// <param name="doType">Тип обработчика создаваемой карточки</param>
        /// <param name="paperId">Индекс подложки</param>
        /// <returns>Созданный объект</returns>
        IAcadData CreateDo(Type doType, int paperId);

        /// <summary>
        /// Создает УГО типа <paramref name="woType"/>.
        /// Прикрепляет УГО к указанному объекту модели <paramref name="wo"/>.
        /// </summary>
        /// <param name="woType">Тип объекта для создания</param>
        /// <param name="wo">Объект модели, из которого создается УГО</param>
        /// <param name="woParamSetter">Конфигуратор объекта </param>
        /// <returns>Созданый объект</returns>
        IAcadNode CreateWo(Type woType, IWsWoWrapper wo, Action<IWsWoWrapper> woParamSetter = null);

        void Delete(IAcadObject delObj);
    }

    /// <summary>
    /// Creates object instances.
    /// </summary>
    internal interface INetObjectInstanceFactory
    {
        /// <summary>
        /// Creates an instance of objType within net.
        /// </summary>
        object CreateInstance(IAcadNet net, Type objType);
    }
    /// <summary>
    /// Gives access to object data.
    /// </summary>
    public interface IObjectDataAccessComponent
    {
        /// <summary>
        /// Returns the data access for the object with id.
        /// </summary>
        IObjectData GetObjectDataAccess(GlobalId id);

        /// <summary>
        /// Возвращает <see cref="ObjectId.Handle"/> объекта САПР с указанным внутренним идентификатором САПР
        /// </summary>
        /// <param name="id">Внутренний идентификатор САПР</param>
        /// <returns>Идентификтор объекта САПР</returns>
        HandleId GetHandleByObjectId(ObjectId id);

        /// <summary>
        /// Translates a GlobalId into the internal CAD ObjectId. GetHandleByObjectId goes on from
        /// that id to the handle.
        /// </summary>
        ObjectId GetObjectIdByGlobalId(GlobalId id);

        /// <summary>
        /// The data comes back through an out parameter, and the ErrCode reports success. Callers
        /// should check the code before they use data.
        /// </summary>
        ErrCode GetUgoData(GlobalId id, out WoUgoData data);

        bool IsWiseObject(GlobalId id);

        /// <summary>
        /// IsObjectAlive reports whether an object with id still exists, and IsWiseObject tests
        /// what kind of object id refers to.
        /// </summary>
        bool IsObjectAlive(GlobalId id);
    }
    /// <summary>
    /// Repairs net errors.
    /// </summary>
    public interface IRepairNetComponent
    {
        /// <summary>
        /// Repairs the errors found in net.
        /// </summary>
        void RepairNetErrors(IAcadNet net);
    }
}
namespace Prisarix.Acad.Net.VerticalObjects
{
using Prisarix.Acad.Localization;
using System;
using Prisarix;
using Prisarix.Reflection;

    /// <summary>
    /// Each member has an explicit value and its own display text through EnumValue. Changing a
    /// number changes what a stored value of that number means.
    /// </summary>
    public enum VerticalStandType
    {
        /// <summary>
        /// вниз
        /// </summary>
        [EnumValue(PlatformLocalizationDictionary.TraceDown)]
        Down = 0,
        /// <summary>
        /// вверх
        /// </summary>
        [EnumValue(PlatformLocalizationDictionary.TraceUp)]
        Up = 1,
        /// <summary>
        /// сквозной переход
        /// </summary>
        [EnumValue(CadToolwareLocalizationDictionary.СквознойПереход)]
        UpDown = 2,

        /// <summary>
        /// одиночный
        /// </summary>
        [EnumValue(CadToolwareLocalizationDictionary.Одиночный)]
        Single = 3,

        // Names the wire callers give to the same kinds: a top stand rises from the trace, a bottom
        // stand drops from it, a full stand runs through from the floor to the trace.
        Top = Up,
        Bottom = Down,
        Full = UpDown,

        // Stands the path estimate tells apart from the direction: a free stand takes the down
        // height, a joining stand the up height.
        Free = 4,
        Join = 5,
        /// <summary>
        /// The CAE checks' name of the through transition (the riser passes through its centre).
        /// </summary>
        Center = UpDown
    }
}
namespace Prisarix.Acad.NetBuilder
{
using Prisarix.Acad.Net;
using Prisarix.Common.Nets;
using Prisarix.Graphic;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using Prisarix.Kit;
using Prisarix.Acad.VerticalStructures;
using Prisarix.Common;
using Prisarix.Data;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Studio;
/// <summary>
/// Builds the net.
/// </summary>
internal interface INetBuilder
    {
        /// <summary>
        /// typePredicate receives type ids and chooses which ones are loaded. is3D chooses a 3D or
        /// a plan load.
        /// </summary>
        void Load(IAcadNet net, bool is3D, Predicate<int> typePredicate);

        void LoadJointsLinksInExistingNet(IAcadNet net);

        void LightLoad(IAcadNet net);

        void LoadCurrentDocument(IAcadNet acadNet);

        void LoadNotes(IAcadNet net);
    }
    /// <summary>
    /// Builds the vertical net.
    /// </summary>
    public interface ITraceVerticalNetBuilder
    {
        /// <summary>
        /// Processes verticalTrace.
        /// </summary>
        void ProcessVerticalTrace(ITraceVertical verticalTrace);
    }
    /// <summary>
    /// Updates the title name.
    /// </summary>
    public interface IUpdateTitleName
    {
        /// <summary>
        /// Updates the title name.
        /// </summary>
        void UpdateTitleName();
    }

    /// <summary>
    /// Builds vertical structures.
    /// </summary>
    public interface IVerticalStructBuilder
    {
        /// <summary>
        /// Updates the structure of vertTrace.
        /// </summary>
        void DoUpdateStructure(ITraceVertical vertTrace);
    }

    /// <summary>
    /// A consumer of a vertical structure.
    /// </summary>
    public interface IVerticalStructConsumer : IVerticalStructDevice
    {
        Prisarix.Acad.Ifaces.ITraceVerticalObject Consumer { get; }

        ITraceSegment JoinSegment { get; }


    }
    /// <summary>
    /// A device of a vertical structure.
    /// </summary>
    public interface IVerticalStructDevice : IVerticalStructObject
    {
        double Height { get; set; }

        /// <summary>
        /// The spacing between vertical axes. It is read-only, unlike Height.
        /// </summary>
        double VertAxleSpacing { get; }
    }
    /// <summary>
    /// Resolves horizontal traces for vertical structures.
    /// </summary>
    public interface IVerticalStructHorizontalTraceResolver
    {
        /// <summary>
        /// Returns the horizontal trace pipes of vertTrace at joint.
        /// </summary>
        List<AcadLevelPipe> GetHorizontalTracePipes(ITraceVertical vertTrace, IAcadJoint joint);

        /// <summary>
        /// Returns each connected trace with an integer value, keyed by trace. Each trace therefore
        /// appears at most once.
        /// </summary>
        Dictionary<IAcadTrace, int> GetPipeTraces(IAcadObject vertTrace, GlobalId jointId);
    }
    /// <summary>
    /// A linkup of a vertical structure.
    /// </summary>
    public interface IVerticalStructLinkup : IVerticalStructObject
    {
        double Height { get; set; }

        VerticalStructLinkupType LinkType { get; set; }

        /// <summary>
        /// Takes its settings from level.
        /// </summary>
        void InitializeWith(AcadHeightLevel level);
    }
    /// <summary>
    /// A joint of a vertical structure object.
    /// </summary>
    public interface IVerticalStructObjectJoint : IAcadData
    {
        int SystemId { get; set; }

        /// <summary>
        /// The thread id is set both through this property and through SetThreadId, which also
        /// marks that building of the thread has finished.
        /// </summary>
        string ThreadId { get; set; }

        /// <summary>
        /// Вызывается при окончании постройки нити вертикального объекта, при ините
        /// информации о системах вертикального объекта.
        /// </summary>
        void SetThreadId(string threadId);

    }
    /// <summary>
    /// A segment of a vertical structure.
    /// </summary>
    public interface IVerticalStructSegment : IVerticalStructObject, ITraceSegment
    {
        double HeightUp { get; set; }

        double HeightDown { get; set; }


        /// <summary>
        /// Copies its settings from tubePart.
        /// </summary>
        void InitializeWith(IVerticalStructSegment tubePart);

        /// <summary>
        /// Sets up the segment from the traces that share threadId.
        /// </summary>
        void InitializeWith(List<IAcadTrace> traces, string threadId);
    }
    /// <summary>
    /// Provides height level data.
    /// </summary>
    public interface IVosBuilderHLevelDataProvider
    {
        /// <summary>
        /// Gets the height level data for vertTrace, parent and the horizontal pipes hPipes.
        /// </summary>
        VosHLevelData GetHLevels(ITraceVertical vertTrace, IAcadObject parent, List<AcadLevelPipe> hPipes);

        /// <summary>
        /// Получает данные
        /// </summary>
        /// <param name="vertTrace">Вертикальная трасса</param>
        /// <param name="mainJoint">Главный ттраектов</param>
        VosHLevelData InitCut(IAcadVerticalTrace vertTrace, IAcadJoint mainJoint);
    }
    /// <summary>
    /// Strategy for building vertical structures.
    /// </summary>
    public interface IVosBuilderStrategy
    {
        /// <summary>
        /// Builds traceVertical.
        /// </summary>
        void Build(ITraceVertical traceVertical);
    }
    /// <summary>
    /// Factory for builder strategies.
    /// </summary>
    public interface IVosBuilderStrategyFactory
    {
        /// <summary>
        /// Maps each VerticalStructJointBehaviour value to a strategy. A value added to the enum
        /// needs a matching strategy.
        /// </summary>
        IVosBuilderStrategy GetStrategy(VerticalStructJointBehaviour jointBehaviour);
    }
    /// <summary>
    /// Builds vertical structures.
    /// </summary>
    public interface IVosVertStructBuilder
    {
        /// <summary>
        /// upH and downH are out parameters, so every implementation must assign both on every
        /// return path, including when pipes is empty.
        /// </summary>
        void Build(ITraceVertical vertTrace, IAcadObject container, IEnumerable<AcadLevelPipe> pipes, Point3d position, out double upH, out double downH);
    }
    /// <summary>
    /// Creates parts of vertical structures.
    /// </summary>
    public interface IVosVertStructPartCreator
    {
        /// <summary>
        /// The heights are computed once for a level set and passed back into AddLinkupToJoint.
        /// They must come from the same vertTrace and vsData.
        /// </summary>
        IReadOnlyList<double> GetLinkupHeights(ITraceVertical vertTrace, VosHLevelData vsData);

        IDataJoint CreateJoint(ITraceVertical vertTrace, IAcadObject parent, VosHLevelData vsData, AcadHeightLevel curLevel);

        void AddLinkupToJoint(IDataJoint curJoint, ITraceVertical vertTrace, IAcadObject parent, VosHLevelData vsData, AcadHeightLevel curLevel, IReadOnlyList<double> linkupHeights);

        /// <summary>
        /// prevSegment and remainingSegment link the new segment to the one below and to any
        /// existing segment it reuses. Either may be absent for the first level.
        /// </summary>
        IVerticalStructSegment CreateSegment(ITraceVertical vertTrace, IAcadObject parent, VosHLevelData vsData,
            AcadHeightLevel prevLevel, AcadHeightLevel curLevel, IVerticalStructSegment prevSegment,
            IVerticalStructSegment remainingSegment);
    }
    
    /// <summary>
    /// The values are explicit, so members can be reordered without changing their numbers, but an
    /// existing number must never be reused for a different behaviour.
    /// </summary>
    public enum VerticalStructJointBehaviour
    {
        /// <summary>
        /// На вертикальной трассе должен быть переход
        /// </summary>
        MustBe = 0,
        
        /// <summary>
        /// На вертикальной трассе перехода быть не должно
        /// </summary>
        MustNotBe = 1,
        
        /// <summary>
        /// Вызывается решать по факту
        /// </summary>
        IfNeed = 2, 

        /// <summary>Другое имя <see cref="MustBe"/>.</summary>
        Required = MustBe,

        /// <summary>Другое имя <see cref="MustBe"/>.</summary>
        Mandatory = MustBe,

        /// <summary>Другое имя <see cref="IfNeed"/>: переход ставится по требованиям объектов.</summary>
        ArtificialByObjectRequirements = IfNeed,
    }

    /// <summary>
    /// Kinds of vertical structure linkup.
    /// </summary>
    public enum VerticalStructLinkupType
    {
        /// <summary>
        /// None is 0, so an uninitialised LinkType reads as None. The other members take 1 to 4 in
        /// the order written, so new kinds go at the end to keep existing numbers.
        /// </summary>
        None,
        UpCork,
        DownCork,
        UpAngle,
        DownAngle
    }
}
namespace Prisarix.Acad.NetBuilder.VerticalStructObject
{
using Prisarix.Kit.Reflection;
using Prisarix.Common;
using Prisarix.Utils.Point3d;
using Prisarix.Utils;
using Prisarix.Studio;
using System.Transactions;
using Prisarix.Kit;
using System;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Acad.Net;
using Prisarix.Acad.Net.VerticalObjects;
using System.Collections.Generic;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Interop.Enum;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Acad.Module;
using Prisarix.Acad.ObjectService;
    /// <summary>
    /// Provides remaining segments.
    /// </summary>
    public interface IRemainingSegmentsProvider
    {
        /// <summary>
        /// Returns the segments of verticalTrace that remain for the given height levels.
        /// </summary>
        IReadOnlyList<IVerticalStructSegment> GetRemainingSegments(IAcadObject verticalTrace,
            IReadOnlyList<AcadHeightLevel> heightLevels);
    }
    /// <summary>
    /// Factory for vertical structure parts.
    /// </summary>
    public interface IVosPartsFactory
    {
        /// <summary>
        /// Unlike the other factories here, T may be a value type because the constraint is only
        /// IAcadObject. vsoType chooses the concrete part that is built.
        /// </summary>
        T GetVerticalObject<T>(IAcadNet net, int paperId, Type vsoType) where T : IAcadObject;
    }
}
namespace Prisarix.Acad.ObjectService
{
using System.Collections.Generic;

    /// <summary>
    /// Service for opening selected objects.
    /// </summary>
    public interface ICadOpenService
    {
        /// <summary>
        /// Returns the selected objects.
        /// </summary>
        IReadOnlyList<IAcadObject> GetSelectedAcadObjects();

        /// <summary>
        /// Uses the current selection if there is one, and otherwise prompts for a selection. The
        /// generic overloads return only objects of type T.
        /// </summary>
        IReadOnlyList<IAcadObject> GetSelectedOrSelectObjects();

        /// <summary>
        /// Получает указанные пользователем объекты заданного в <typeparamref name="T"/> имени обработчика
        /// </summary>
        /// <typeparam name="T">Имя обработчика</typeparam>
        /// <returns>Список идентификаторов объектов</returns>
        IReadOnlyList<T> GetSelectedOrSelectObjects<T>() where T : class, IAcadObject;
        /// <summary>
        /// Получает указанные пользователем объекты заданного в <typeparamref name="T"/> имени обработчика
        /// </summary>
        /// <param name="prompt">Приглашение ко вводу</param>
        /// <typeparam name="T">Имя обработчика</typeparam>
        /// <returns>Список идентификаторов объектов</returns>
        IReadOnlyList<T> GetSelectedOrSelectObjects<T>(string prompt) where T : class, IAcadObject;

        /// <summary>
        /// Получает указанные пользователем объект заданного в <typeparamref name="T"/> имени обработчика
        /// </summary>
        /// <typeparam name="T">Имя обработчика</typeparam>
        T GetSelectedOrSelectObject<T>() where T : class, IAcadObject;


        /// <summary>
        /// Получает указанные пользователем объект заданного в <typeparamref name="T"/> имени обработчика
        /// </summary>
        /// <param name="prompt">Приглашение ко вводу</param>
        /// <typeparam name="T">Имя обработчика</typeparam>
        T GetSelectedOrSelectObject<T>(string prompt) where T : class, IAcadObject;


    }
}
namespace Prisarix.Acad.ObjectService
{
using System;
using System.Collections.Generic;

    /// <summary>
    /// Service for selecting objects.
    /// </summary>
    public interface ICadSelectionService
    {
        /// <summary>
        /// Asks the user to select objects.
        /// </summary>
        IReadOnlyList<GlobalId> SelectObjects();

        /// <summary>
        /// Asks the user to select objects, showing prompt.
        /// </summary>
        IReadOnlyList<GlobalId> SelectObjects(string prompt);

        /// <summary>
        /// Returns the current selection if there is one, and otherwise asks the user to select.
        /// </summary>
        IReadOnlyList<GlobalId> GetSelectedOrSelectObjects();

        /// <summary>
        /// Asks the user to select one object.
        /// </summary>
        GlobalId SelectObject();

        /// <summary>
        /// Asks the user to select one object, showing prompt.
        /// </summary>
        GlobalId SelectObject(string prompt);

        /// <summary>
        /// Returns the ids of the selected objects.
        /// </summary>
        IReadOnlyList<GlobalId> GetSelectedGlobalIds();

        /// <summary>
        /// Returns the selected object if there is one, and otherwise asks the user to select one.
        /// </summary>
        GlobalId GetSelectedOrSelectObject();
    }
}
namespace Prisarix.Acad.Objects
{
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.ObjectService;
using Prisarix.Acad.Impl.WoGraphicContext;
using Prisarix.Data;

using Prisarix.Utils.Point3d;
using System.Collections.Generic;
    /// <summary>
    /// A schema element.
    /// </summary>
    public interface IAcadSchemaElement : IAcadNode
    {
        /// <summary>
        /// Removes every cp point from the schema element.
        /// </summary>
        void RemoveAllCpPoints();
    }
    /// <summary>
    /// An object with automatic orientation.
    /// </summary>
    public interface IAutoOrientedObject : IAcadObject
    {

        /// <summary>
        /// Флаг, является ли положение объекта автоориентированным? 
        /// </summary>
        bool IsAutoOriented { get; set; }

        /// <summary>
        /// Ориентирует объект согласно заданной матрице вращения.
        /// </summary>
        /// <param name="rotationMatrix"></param>
        void SetOrientation(Matrix3d rotationMatrix);

        /// <summary>
        /// The category of the object.
        /// </summary>
        string Category { get; set; }

        /// <summary>
        /// Returns whether binding to dbObject succeeded.
        /// </summary>
        bool BindToDb(IDbObject dbObject);

        /// <summary>
        /// Действия при ошибке классификации объекта
        /// </summary>
        void OnClassificationFailed();
    }

    /// <summary>
    /// An object that can save itself.
    /// </summary>
    public interface ISaveObject
    {
        /// <summary>
        /// Saves the object.
        /// </summary>
        void Save();
    }
    /// <summary>
    /// Gives access to the graphic context.
    /// </summary>
    public interface IWoGraphicContextHandler
    {
        /// <summary>
        /// The graphic context of the object.
        /// </summary>
        IWoGraphicContext WoGraphicContext { get; }
    }
}
namespace Prisarix.Acad.Objects.DefaultDataSetter
{
using System;

    /// <summary>
    /// Конфигуратор объекта, настраивает только свойства объекта, но не инициализирует его.
    /// </summary>
    public interface IDefaultDataSetterT<in T> : IDefaultDataSetter
    {
        /// <summary>
        /// Настраивает тип на создаваемого объекте
        /// </summary>
        /// <param name="objToSetup"></param>
        void SetupObject(T objToSetup);
    }
}
namespace Prisarix.Acad.Objects.DefaultDataSetter
{
using System.Collections.Generic;

    /// <summary>
    /// Конфигуратор объектов
    /// </summary>
    /// <remarks>Конфигуратор объекта настраивает объект при создании или классификации объекта </remarks>
    public interface IObjectDefaultDataSetterContainer
    {
        /// <summary>
        /// Applies the default data to obj.
        /// </summary>
        void SetDefaultDataToObject(IAcadObject obj);
    }
}
namespace Prisarix.Acad.Objects.DefaultDataSetter
{
using Prisarix.Acad.Localization;
using System;

/// <summary>
/// Служба определения системного слоя объекта модели по продуктам и типам 
/// </summary>
public interface IObjectDefaultLayerSetter
    {
        /// <summary>
        /// layerName is the layer to set on obj.
        /// </summary>
        void SetDefaultLayer(IAcadNode obj, string layerName);

        /// <summary>
        /// Создает слой системы.
        /// </summary>
        /// <param name="nodeLayer">Слой создаваемой системы</param>
        void CreateLayer(int paperId, AcadSystemLayer nodeLayer);

        /// <summary>
        /// This overload returns the layer it creates from layerName for the sheet paperId.
        /// </summary>
        AcadSystemLayer CreateLayer(int paperId, string layerName);
    }
}
namespace Prisarix.Acad.ObjectsStuff
{
using Prisarix.Acad.BuildingModel;
using Prisarix.Graphic.Geometry;
using Prisarix.Utils;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using Prisarix.Acad.Net.VerticalObjects;
    /// <summary>
    /// Provides colours and layers for model objects.
    /// </summary>
    public interface IModelObjectColorProvider
    {
        /// <summary>
        /// Returns the layer for the building model object and its view part.
        /// </summary>
        AcadSystemLayer GetLayer(IBuildingModelObject buildingModelObject, IViewPart part);

        /// <summary>
        /// Выдает цвет для объекта модели
        /// </summary>
        /// <param name="buildingModelObject">Объект модели</param> 
        /// <returns>Цвет объекта модели </returns>
        CwColor GetColor(IBuildingModelObject buildingModelObject);

        /// <summary>
        /// Выдает цвет для объекта модели
        /// </summary>
        /// <param name="buildingModelObject">Объект модели</param>
        /// <param name="viewPart">часть графического представления</param>
        /// <returns>Цвет объекта модели</returns>
        CwColor GetColor(IBuildingModelObject buildingModelObject, IViewPart viewPart);
    }
    /// <summary>
    /// Tools for routing along walls.
    /// </summary>
    public interface IWallsRouterJiggerTools
    {
        /// <summary>
        /// An extra offset that the jig tools apply on top of their own offsets.
        /// </summary>
        double AdditionalOffset { get; set; }

        /// <summary>
        /// Orients trace.
        /// </summary>
        void OrientTrace(AcadTrace trace);

        /// <summary>
        /// nextPoints is an out array that the implementation must always assign. Callers get the
        /// points for the next jig step from it, not from nextPnt.
        /// </summary>
        void ConnJigNextInput(Point3d nextPnt, out Point3d[] nextPoints, bool traceFromObject, bool isFinal);

        /// <summary>
        /// jigPos is an out parameter that the implementation must always assign, even when no wall
        /// is found within wallOffset.
        /// </summary>
        void ElemJigNextInput(Point3d mousePointerPos, out Point3d jigPos, double wallOffset);

        /// <summary>
        /// Moves the objects with the given ids to the wall. One overload takes a single id and the
        /// other takes several.
        /// </summary>
        void MoveToWall(GlobalId objId);

        void MoveToWall(IEnumerable<GlobalId> objIds);

        /// <summary>
        /// Returns the points of the room contour offset by roomOffset.
        /// </summary>
        List<Point3d> GetContourOffsetPoints(Acad.Ifaces.Contours.IAcadContour room, double roomOffset);
    }
}
namespace Prisarix.Acad.ObjectsStuff.PropertiesGenerator
{
using System;
using System.Collections.Generic;
using Prisarix.Utils;
using Prisarix.Extensions;
using Prisarix.Common;
using Prisarix.Reflection;
    /// <summary>
    /// Интерфейс генерации строковых свойств для объекта
    /// </summary>
    public interface IAcadObjectStringPropertiesGenerator
    {
        /// <summary>
        /// The new() constraint lets the generator create one T per property.
        /// </summary>
        IReadOnlyList<T> GetProperties<T>(object obj) where T : StringPropertyData, new();

        /// <summary>
        /// Generates the properties of obj for objectId.
        /// </summary>
        IReadOnlyList<T> GetProperties<T>(string objectId, object obj) where T: StringPropertyData, new();
    }
}
namespace Prisarix.Acad.ObjectsStuff.PropertiesMapping
{
using System.Collections.Generic;
    /// <summary>
    /// Интерфейс сервиса отображения объектов
    /// </summary>
    public interface IAcadObjectStringPropertiesMapping
    {
        /// <summary>
        /// Перезагружает карту отображений
        /// </summary>
        void ReloadMap();

        /// <summary>
        /// Returns the properties map.
        /// </summary>
        PropertiesMap GetPropertiesMap();
    }
}
namespace Prisarix.Acad.ObjectsStuff.PropertiesMapping
{
using System.Collections.Generic;

/// <summary>
/// Applies user maps to generated properties.
/// </summary>
public interface IAcadObjectUserMapStringPropertiesGenerator
    {
        /// <summary>
        /// inProperties is the generated list. The result is that list after the user map for
        /// objectId has been applied. Check ContainsFieldsFor first to skip objects that have no
        /// map.
        /// </summary>
        IReadOnlyList<T> GetProperties<T>(string objectId, IReadOnlyList<T> inProperties) where T : StringPropertyData, new();

        /// <summary>
        /// Whether the user map holds fields for objectId.
        /// </summary>
        bool ContainsFieldsFor(string objectId);
    }
}
namespace Prisarix.Acad.Quad_commands
{
using System;

/// <summary>
/// Equality is declared against the concrete QuadGroupDescription, not against this interface.
/// </summary>
public interface IQuadGroupDescription : IEquatable<QuadGroupDescription>
    {
        /// <summary>
        /// The id of the group.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// The text of the group.
        /// </summary>
        string Text { get; }
    }
}
namespace Prisarix.Acad.RayTracing
{
using Prisarix.Acad.Objects;
using Prisarix.Graphic.Geometry;
using Prisarix.Utils;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;

/// <summary>
/// A shadow complex of an area object.
/// </summary>
public interface IAreaObjectShadowComplex : IAcadComplex, ISaveObject
    {
        /// <summary>
        /// Whether the shadow complex is planar.
        /// </summary>
        bool IsPlanar { get; }

        /// <summary>
        /// Returns the id of the shadow object.
        /// </summary>
        ObjectId GetShadowObjectId();

        /// <summary>
        /// Returns the id of the plan contour.
        /// </summary>
        ObjectId GetPlanContourId();

        /// <summary>
        /// Получает нижнюю границу высоты тени в мм
        /// </summary>
        double ShadowBottomMm { get; }

        /// <summary>
        /// Получает верхнюю границу высоты тени в мм
        /// </summary>
        double ShadowTopMm { get; }


    }
    /// <summary>
    /// Contour that can be transparent for video surveillance.
    /// </summary>
    public interface ICctvTransparentContour
    {
        /// <summary>
        /// Просвет для видеонаблюдения
        /// </summary>
        bool IsCctvTransparent { get; }
    }
    /// <summary>
    /// Contour ray hit tester.
    /// </summary>
    public interface IContourRayHitTester : IHitTester
    {
        /// <summary>
        /// The base point of the tester.
        /// </summary>
        Point3d BasePoint { get; }

        /// <summary>
        /// Имеет значение <see langword="true"/>, если нет области, внутри которой не может быть помещено другое перекрытие.
        /// В этом случае проверка того, что в непроверенной области может быть препятствие,
        /// не выполняется.
        /// </summary>
        bool NothingCanOverlap { get;  }

        /// <summary>
        /// Returns whether point lies inside an obstacle.
        /// </summary>
        bool IsPointInsideObstacle(Point3d point);

        /// <summary>
        /// The points of the contour.
        /// </summary>
        IReadOnlyList<Point3d> ContourPoints { get; }

        /// <summary>
        /// The bounds of the zone.
        /// </summary>
        BoundBox2d ZoneBounds { get; }

        /// <summary>
        /// Callers should read this before running hit tests on a background thread. When it is
        /// false, tests must stay on the UI thread.
        /// </summary>
        bool CanTestOutsideUiThread { get; }
    }
    /// <summary>
    /// Tests points for reachability.
    /// </summary>
    public interface IHitTester
    {
        /// <summary>
        /// Both points are in model coordinates. The result tells whether testingPoint can be seen
        /// from originPoint with no obstacle between them.
        /// </summary>
        bool IsPointReachable(Point3d originPoint, Point3d testingPoint);

        /// <summary>
        /// Returns the bounds of the model.
        /// </summary>
        System.Windows.Media.Media3D.Rect3D GetModelBounds();
    }
    /// <summary>
    /// Contour that lets light through.
    /// </summary>
    public interface ILightTransparentContour
    {
        /// <summary>
        /// Whether the contour lets light through.
        /// </summary>
        bool IsLightTransparent { get; }
    }
    /// <summary>
    /// Reads contour footprints.
    /// </summary>
    public interface IPlanContourFootprintReader
    {
        /// <summary>
        /// Пробует прочитать посечку контура из данных пользователя в самом объекте.
        /// </summary>
        /// <returns>Возвращает посечку, если её получилось отыскать или сгенерировать. В противном случае возвращает <see langword="null"/>.</returns>
        ObstacleFootprint2d TryRead(IAreaObjectShadowComplex shadowComplex, Point3d basePoint);
    }
    /// <summary>
    /// Creates a ray hit tester for a planar scene.
    /// </summary>
    public interface IPlanarSceneRayHitTesterFactory
    {
        /// <summary>
        /// Builds a tester for scene. The type of the tester returned is fixed by the interface
        /// contract, not by the scene.
        /// </summary>
        IContourRayHitTester Create(RayHitScene scene);
    }
    /// <summary>
    /// Builds a ray hit model for a scene.
    /// </summary>
    public interface ISceneRayHitModelBuilder
    {
        /// <summary>
        /// withPlanarView defaults to false, so the plain overload builds the model without the
        /// planar view.
        /// </summary>
        RayHitModel CreateRayHitModel(RayHitScene scene, bool withPlanarView = false);
    }
    /// <summary>
    /// Creates a ray hit tester for a scene.
    /// </summary>
    public interface ISceneRayHitTesterFactory
    {
        /// <summary>
        /// Creates a tester from the scene parameters.
        /// </summary>
        IContourRayHitTester Create(RayHitScene parameters);
    }
    public interface ISoundTransparentContour
    {
        /// <summary>
        /// Whether the contour lets sound through.
        /// </summary>
        bool IsSoundTransparent { get; }
    }
}
namespace Prisarix.Acad.Settings
{
using Prisarix.Acad.Interop.Enum;

using System;
/// <summary>
/// Settings shared across products.
/// </summary>
public interface ICrossProductSettingsService
    {
        /// <summary>
        /// Устанавливает правила по умолчанию для всех настроек.
        /// </summary>
        void SetDefaults();

        /// <summary>
        /// Возвращает или задает правило простановки выноски по умолчанию.
        /// </summary>
        NoteLayerRule DefaultNoteLayerRule { get; set; }

        /// <summary>
        /// Возвращает или задает URL сервера коллаборации Evos.
        /// </summary>
        string EvosCollaborationServerUrl { get; set; }

        /// <summary>
        /// Возвращает или задает проект Evos сервера коллаборации.
        /// </summary>
        string EvosCollaborationServerProject { get; set; }

        /// <summary>
        /// Возвращает или задает ветку проекта Evos сервера коллаборации.
        /// </summary>
        string EvosCollaborationServerBranch { get; set; }

        /// <summary>
        /// The size limit that applies to abbreviated marking of openings.
        /// </summary>
        double OpeningSizeLimitOfAbbreviatedMarking { get; set; }

        /// <summary>
        /// The largest wall distance, in millimetres, for automatic rotation.
        /// </summary>
        double AutoRotateMaxWallDistanceMm { get; set; }
    }
}
namespace Prisarix.Acad.SlopeTraceKit
{
using Prisarix.Acad.Localization;
using Prisarix.Reflection;
using Prisarix.Utils.Point3d;

    /// <summary>
    /// Each member is listed with its display text in pairs: member, text, member, text. An odd
    /// count or a swapped pair attaches the wrong text to a mode.
    /// </summary>
    [EnumAttribute(DrawSlopeMode.NoSlope, CadToolwareLocalizationDictionary.БезУклона, DrawSlopeMode.ByAngleAndFirstPoint
        , CadToolwareLocalizationDictionary.ПоУглуИНачальноТочке,
        DrawSlopeMode.ByFirstAndLastPoints, CadToolwareLocalizationDictionary.ПоНачальнойИКонечнойТочкам,
        DrawSlopeMode.ByAngleAndBothPoints, CadToolwareLocalizationDictionary.ПоУглуИОбоимТочкам)]
    public enum DrawSlopeMode
    {
        /// <summary>
        /// The members take implicit values 0 to 3 in the order written. Reordering or inserting a
        /// member changes the numbers that stored or compared values map to. The EnumAttribute
        /// above pairs each member with its display text by name, so keep both lists in step when
        /// adding a mode.
        /// </summary>
        NoSlope, ByAngleAndFirstPoint, ByFirstAndLastPoints, ByAngleAndBothPoints,

        // Other names the piping callers give to the same modes: a horizontal trace has no slope, a
        // slope in percent starts from the first point, and the end height is set by the last point.
        None = NoSlope,
        General = NoSlope,
        Horizontal = NoSlope,
        SlopeBySlopePercent = ByAngleAndFirstPoint,
        SlopeByEndHeight = ByFirstAndLastPoints,
        SlopeByHeight = ByAngleAndBothPoints,

        // The wire canal router's names: zero slope (or slope off) keeps both ends at the first
        // height, a horizontal trace takes its end height from the first one and the length, the
        // automatic modes take both heights as given.
        SlopeIsZero = NoSlope,
        SlopeOff = NoSlope,
        SlopeIsHorizontal = ByAngleAndFirstPoint,
        SlopeIsAutoChange = ByFirstAndLastPoints,
        SlopeIsAutoFromCategory = ByAngleAndBothPoints,
        // The CAE trace router's names: the modes by the direction angle from one or both points, the line
        // with both heights set, the linear slope that takes the end height from the length, and the smart
        // mode that lasts for one segment and then falls back to no slope (it has no display text).
        FirstPointModeFromDirectionAngle = ByAngleAndFirstPoint,
        BothPointsModeFromDirectionAngle = ByAngleAndBothPoints,
        LineModeWithTwoSettingHeights = ByFirstAndLastPoints,
        ByAngle = ByAngleAndFirstPoint,
        Linear = ByAngleAndFirstPoint,
        Smart = 6
    }

    /// <summary>
    /// A thread of segments.
    /// </summary>
    public interface ISegmentThread : IAcadObject
    {
        /// <summary>
        /// Определяет штучные отрезки и ставит флаг определения штучных отрезков в True
        /// </summary>
        void ResetGapSegments();



        /// <summary>
        /// Устанавливает наибольший зазор между элементами с начальной точкой.
        /// </summary>
        /// <remarks> В случае наибольший зазор проходит между смежными шинопроводами </remarks>
        /// <param name="basePoint">Начальная точка</param>
        /// <param name="endPoint">Конечная точка</param>
        /// <param name="gapSize">Размер зазора между смежными шинопроводами, отличными от повести</param>
        void SetGap(Point3d basePoint, Point3d endPoint, double gapSize);
    }
    /// <summary>
    /// A trace with a slope.
    /// </summary>
    public interface ISlopeTrace : IAcadTrace
    {
        /// <summary>
        /// Whether the trace is horizontal or sloped.
        /// </summary>
        SlopeOrHorizontal SlopeOrHorizontal { get; set; }

        /// <summary>
        /// The height at the first point.
        /// </summary>
        double FirstPointHeight { get; set; }

        /// <summary>
        /// The height at the last point.
        /// </summary>
        double LastPointHeight { get; set; }

        /// <summary>
        /// The slope in degrees.
        /// </summary>
        double SlopeDegree { get; }

        /// <summary>
        /// SlopeDegree and SlopeRate are read-only. They follow from FirstPointHeight,
        /// LastPointHeight and the trace geometry.
        /// </summary>
        double SlopeRate { get; }

        /// <summary>
        /// Строковое представление уклона.
        /// Для вывода на схему и/или присоединения переменного текста.
        /// </summary>
        string Slope { get; }

        /// <summary>
        /// Returns the trace height at point.
        /// </summary>
        double GetHeightByPosition(Point3d point);


        /// <summary>
        /// cpInd is the index of a control point on the trace.
        /// </summary>
        double GetHeightByCpIndex(int cpInd);
    }
    [EnumAttribute(SlopeOrHorizontal.Horizontal, CadToolwareLocalizationDictionary.Горизонтально,
        SlopeOrHorizontal.Slope, CadToolwareLocalizationDictionary.Уклон)]
    public enum SlopeOrHorizontal { Horizontal, Slope };
}
namespace Prisarix.Acad.TraceBreaks
{
    using Prisarix.Acad.Localization;
    using Prisarix.Reflection;
    using System.ComponentModel;
    using System.Collections.Generic;
    using Prisarix.Kit.Reflection;

    /// <summary>
    /// A break in a trace.
    /// </summary>
    public interface ITraceBreak : IAcadObject
    {
        /// <summary>
        /// Имя, отображаемое в дереве объекта 
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Величина разрыва 
        /// </summary>
        double Length { get; }

        /// <summary>
        /// CentralJoint and Segment are the joint and segment where the break sits.
        /// </summary>
        IJointObject CentralJoint { get; }

        ITraceSegment Segment { get; }
    }
}
namespace Prisarix.Acad.UgoBase
{
/// <summary>
/// Команда переноса локализованных слов из старого справочника.
/// </summary>
public interface IFillLocalizeDictionaryCommand
    {
        /// <summary>
        /// Runs the command. Both localisation commands are obtained through
        /// IUgoBaseLocalizeCommands.
        /// </summary>
        void Do();
    }
    /// <summary>
    /// Команда привязки локализованных словарей УГО на основе ключей доменов.
    /// </summary>
    public interface ISetUgoLocalizationCommand
    {
        /// <summary>
        /// Runs the command.
        /// </summary>
        void Do();
    }
    /// <summary>
    /// Локализация УГО.
    /// </summary>
    public interface IUgoBaseLocalizeCommands
    {
        /// <summary>
        /// Команда для переноса локализованных слов из старого справочника.
        /// </summary>
        /// <returns>Команда переносы слов.</returns>
        IFillLocalizeDictionaryCommand FillCommand();

        /// <summary>
        /// Команда для привязки локализованных словарей УГО к шаблонам доменов.
        /// </summary>
        /// <returns>Команда привязки словарей.</returns>
        ISetUgoLocalizationCommand SetCommand();
    }
}
namespace Prisarix.Acad.VerticalStructures
{
using Prisarix.Acad.VerticalStructures.GUI;
using System.Collections.Generic;
using System.Windows;
using Prisarix.Acad.Ifaces.Contours;
using System;
using Prisarix.Graphic.Geometry;
using Prisarix.Acad.ObjectService;
using Prisarix.Acad.Events;
using Prisarix.Acad.Module;
using Prisarix.Graphic;
using Prisarix.Data;
using Prisarix.Common.Nets;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Net;
using Prisarix.Kit;
using Prisarix.Platform;
using System.Runtime.CompilerServices;
using Prisarix.Acad.Localization;
/// <summary>
/// Converts far links.
/// </summary>
public interface IFarLinksConverter
    {
        /// <summary>
        /// Converts the links of project within net.
        /// </summary>
        void ConvertProject(Prisarix.Studio.Solution.IProject project, IAcadNet net);
    }
    /// <summary>
    /// Creates view wrappers for vertical structures.
    /// </summary>
    public interface IVerticalStructureModelObjectViewFactory
    {
        /// <summary>
        /// Returns the view wrapper for verticalStructure as a plain object. Callers cast it to the
        /// type they need.
        /// </summary>
        object GenerateViewWrapper(VerticalStructuresModelObject verticalStructure);
    }
    /// <summary>
    /// Service for vertical structures.
    /// </summary>
    public interface IVerticalStructuresService
    {
        /// <summary>
        /// The factory registered here is the one later returned by ModelObjectViewWrapperFactory.
        /// </summary>
        void RegisterViewWrapperFactory(IVerticalStructureModelObjectViewFactory factory);

        /// <summary>
        /// Opens the wizard for the vertical structures model.
        /// </summary>
        void ShowVerticalStucturesModelWizard();

        /// <summary>
        /// Shows a single part of selectedItem on the plan.
        /// </summary>
        void ShowSinglePartOnPlan(VerticalStructuresModelObject selectedItem, VerticalStructuresWizard verticalStructuresWizard);

        /// <summary>
        /// Converts project.
        /// </summary>
        void ConvertProject(Prisarix.Studio.Solution.IProject project);

        /// <summary>
        /// Shows the stand properties of verticalStructure.
        /// </summary>
        void ShowStandProperties(VerticalStructuresModelObject verticalStructure);
        /// <summary>
        /// The factory registered through RegisterViewWrapperFactory.
        /// </summary>
        IVerticalStructureModelObjectViewFactory ModelObjectViewWrapperFactory { get; }
    }
}
namespace Prisarix.Acad.VerticalStructures.IFaces
{
using System;
using Prisarix.Acad.Net.VerticalObjects;
using Prisarix.Kit;
using Prisarix.Kit.Reflection;
using Prisarix.Platform;

using Prisarix.Acad.BuildingModel;
using Prisarix.Graphic.Geometry;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Common.Nets;
using Prisarix.Common;
using Prisarix.Acad.Localization;

using System.Collections.Generic;
using Prisarix.Acad.Objects;
    /// <summary>
    /// A vertical structure object.
    /// </summary>
    public interface IVerticalStructureObject : IComparable<IVerticalStructureObject>, ITraceVertical
    {
        /// <summary>
        /// Objects compare through IComparable, which is the order used when they are sorted.
        /// </summary>
        string PostName { get; set; }

        /// <summary>
        /// The floor contour that holds this object.
        /// </summary>
        IBuildingModelFloorContour FloorContour { get; }

        /// <summary>
        /// The room contour that holds this object.
        /// </summary>
        IBuildingModelContour RoomContour { get; }

        /// <summary>
        /// The connections of this object.
        /// </summary>
        IEnumerable<VerticalStructureConnectionInfo> Connections { get; }

        /// <summary>
        /// The stand type of this object.
        /// </summary>
        VerticalStandType StandType { get; set; }

        /// <summary>
        /// Обновляет высоту на основании вертикальной привязки перекрытия
        /// </summary>
        void UpdateHeightByFloor();

        /// <summary>
        /// The bridge segment of this object.
        /// </summary>
        ITraceSegment BridgeSegment { get; }

    }
}
namespace Prisarix.Acad.ViewParts
{
using Prisarix.Utils.Point3d;
    /// <summary>
    /// Provides the centre point.
    /// </summary>
    public interface ICenterProvider
    {
        /// <summary>
        /// The centre point of the part.
        /// </summary>
        Point3d Center { get; }
    }
}
namespace Prisarix.CAE
{
    using Prisarix.Acad;
    using System;
    using System.Collections.Generic;
    using Prisarix.Kit;

    /// <summary>
    /// Shows property grids.
    /// </summary>
    public interface IPropertyGridService
    {
        /// <summary>
        /// Shows the property grid for obj.
        /// </summary>
        void ShowPropGridStructureObj(IStructureCompose obj);

        /// <summary>
        /// Shows the property grid for obj.
        /// </summary>
        void ShowPropGridAcadObject(IAcadObject obj);

        /// <summary>
        /// Overloads cover several objects, ids, plain objects and the current selection. Each one
        /// opens the grid for what it is given.
        /// </summary>
        void ShowPropertyGrid(ICollection<IAcadObject> list);

        /// <summary>
        /// Shows the property grid for ids.
        /// </summary>
        void ShowPropertyGrid(GlobalId[] ids);

        /// <summary>
        /// Shows the property grid for obj.
        /// </summary>
        void ShowPropertyGrid(object obj);

        /// <summary>
        /// Shows the property grid for several objects.
        /// </summary>
        void ShowPropertyGridMultyObj(object[] objs);

        /// <summary>
        /// Shows the property grid for the current selection set.
        /// </summary>
        void ShowPropertyGridForSelectionSet();
    }
}
