using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.NetBuilder;
using Prisarix.CAE.Db;
using Prisarix.CAE.Model;
using Prisarix.Common.Nets;
using Prisarix.Studio.Core.Solution.Projects;
using Prisarix.Utils;
using Prisarix.CAE.Db.DatabaseProxyComponent;

namespace Prisarix.Acad.Net
{
	/// <summary>
	/// Представляет инфраструктуру сети.
	/// </summary>
	sealed class AcadNet : IAcadNet
	{
		/// <summary>
		/// Static events are shared by every net instance; subscribers stay attached until they
		/// unsubscribe.
		/// </summary>
		public static EventHandler OnLoadNet;

		public static EventHandler OnLoadObjects;

		private readonly INetBuilder _netBuilder;
		private readonly IProjectStateService _projectStateService;

		/// <summary>
		/// Создает экземпляр контейнера менеджеров сети.
		/// </summary>
		internal AcadNet(INetObjectSerializer objSerializer, IAcadObjectFactory objFactory, INetBuilder netBuilder,
			IObjectDataAccessComponent objectDataAccess, IWoHLGraphIterator woHLWoHlGraphIterator,
			IAcadWoLinker objecLinker, INetObjectInstanceFactory instanceFactory,
			IAcadNetAreaContourAttacher netAreaContourAttacher, IDatabaseProxyComponent databaseProxyComponent, IProjectStateService projectStateService)
		{
			Guard.ThrowIf.Argument.IsNull(projectStateService, nameof(projectStateService));
			Guard.ThrowIf.Argument.IsNull(instanceFactory, nameof(instanceFactory));
			Guard.ThrowIf.Argument.IsNull(objecLinker, nameof(objecLinker));
			Guard.ThrowIf.Argument.IsNull(woHLWoHlGraphIterator, nameof(woHLWoHlGraphIterator));
			Guard.ThrowIf.Argument.IsNull(objSerializer, nameof(objSerializer));
			Guard.ThrowIf.Argument.IsNull(objFactory, nameof(objFactory));
			Guard.ThrowIf.Argument.IsNull(netBuilder, nameof(netBuilder));
			Guard.ThrowIf.Argument.IsNull(objectDataAccess, nameof(objectDataAccess));
			_netBuilder = netBuilder;
			_projectStateService = projectStateService;
			// The sub-models receive this instance, so they must be built after the guards;
			// ModelErrors starts empty for each net.
			ModelObjects = new ModelRepository(this, objSerializer);
			// databaseProxyComponent, netAreaContourAttacher and instanceFactory are passed to
			// sub-models; databaseProxyComponent and netAreaContourAttacher are not null-checked
			// here.
			DatabaseObjects = new ModelDatabase(databaseProxyComponent);
			ModelAreaData = new ModelAreaData(this, netAreaContourAttacher);
			ModelVerticalStructData = new ModelVerticalStructData(this);
			ObjectFactory = new NetObjectFactory(this, objFactory, instanceFactory);
			DijkstraAlgorithm = new ModelNetDijkstra(this);
			ModelErrors = new ModelErrors();
			ObjectDataAccess = objectDataAccess;
			WoHlGraphIterator = woHLWoHlGraphIterator;
			ObjectLinker = objecLinker;
		}

		public string NewNetStack { get; }

		/// <summary>
		/// Менеджер моделей.
		/// </summary>
		public IModelRepository ModelObjects { get; }

		/// <summary>
		/// Предоставляет доступ к директории БД.
		/// </summary>
		public IModelDatabase DatabaseObjects { get; }

		/// <summary>
		/// Менеджер фабрик объектов.
		/// </summary>
		public INetObjectFactory ObjectFactory { get; }

		/// <summary>
		/// Компонент привязки данных датабейса к объекту автокада.
		/// </summary>
		public IAcadWoLinker ObjectLinker { get; }

		public IObjectDataAccessComponent ObjectDataAccess { get; }

		public IWoHLGraphIterator WoHlGraphIterator { get; }

		/// <summary>
		/// Предоставляет доступ к работе с данными контуров в плане.
		/// </summary>
		public IModelAreaData ModelAreaData { get; }

		/// <summary>
		/// Предоставляет доступ к работе с данными вертикальных конструкций в плане.
		/// </summary>
		public IModelVerticalStructData ModelVerticalStructData { get; }

		/// <summary>
		/// Представляет доступ к работе с алгоритмом Дейкстры.
		/// </summary>
		public IModelNetDijkstra DijkstraAlgorithm { get; }

		/// <summary>
		/// Ошибки сети.
		/// </summary>
		public IModelErrors ModelErrors { get; }

		/// <summary>
		/// Метод, реализующий загрузку с возможностью передачи фильтра для объектов модели.
		/// </summary>
		/// <param name="typeFilter">Фильтровать объекты по коду типа.</param>
		public void Load(Predicate<int> typeFilter = null)
		{
			// With no flag given, loading is done in 3D.
			_netBuilder.Load(this, true, typeFilter);
		}

		public void Load(bool is3D, Predicate<int> typeFilter = null)
		{
			_netBuilder.Load(this, is3D, typeFilter);
		}

		public void Load(int paperId)
		{
			// paperId is not passed on; this loads the same as Load() with no filter.
			_netBuilder.Load(this, true, null);
		}

		/// <summary>
		/// Метод, реализующий легкую загрузку модели.
		/// </summary>
		public void LightLoad()
		{
			_netBuilder.LightLoad(this);
		}

		/// <summary>
		/// Метод, реализующий загрузку только примечаний.
		/// </summary>
		public void LoadNotes()
		{
			_netBuilder.LoadNotes(this);
		}

		public void LoadCurrentDocument()
		{
			_netBuilder.LoadCurrentDocument(this);
		}

		public void LoadJointsLinksInExistingNet()
		{
			_netBuilder.LoadJointsLinksInExistingNet(this);
		}

		public IAcadObject OpenObject(GlobalId id)
		{
			// With no project open every open returns null, so TryOpenObjectAs then returns false.
			if (!_projectStateService.IsProjectOpened)
				return null;
			return ModelObjects.OpenObject(id);
		}

		public bool TryOpenObjectAs<T>(GlobalId id, out T openedObject) where T: class, IAcadObject
		{
			openedObject = OpenObject(id) as T;
			return openedObject != null;
		}

		public void SaveObject(IAcadObject obj, bool deepSave, int paperId)
		{
			ModelObjects.SaveObject(obj, deepSave, paperId);
		}

		public IEnumerable<INode> Nodes => ModelObjects.Nodes;

		public IReadOnlyList<T> GetNodes<T>() where T : class
		{
			// Materializes a snapshot; later changes to Nodes are not reflected in the list.
			return Nodes.OfType<T>().ToList();
		}
	}
}
