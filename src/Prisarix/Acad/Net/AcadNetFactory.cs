/*
 * Builds AcadNet models from a fixed set of injected services and attaches handlers to AcadNet's
 * load events. The constructor rejects a null for any of its ten dependencies and stores each one.
 * NewNet then hands all ten to a new AcadNet on every call, so every net made by one factory
 * shares the same service instances. OnLoadNet and OnLoadObjects reach their events through the
 * AcadNet type name, so they subscribe to static events rather than to one net.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.NetBuilder;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Studio.Core.Solution.Projects;
using Prisarix.Utils;

namespace Prisarix.Acad.Net;

[UsedImplicitly]
[Component]
internal sealed class AcadNetFactory : IAcadNetFactory
{
	private readonly IAcadObjectFactory _objFactory;
	private readonly INetObjectSerializer _objectSerializer;
	private readonly INetBuilder _netBuilder;
	private readonly IObjectDataAccessComponent _objectDataAccess;
	private readonly IWoHLGraphIterator _woHLGraphIterator;
	private readonly IAcadWoLinker _objectLinker;
	private readonly INetObjectInstanceFactory _instanceFactory;
	private readonly IAcadNetAreaContourAttacher _netAreaContourAttacher;
	private readonly IDatabaseProxyComponent _databaseProxyComponent;
	private readonly IProjectStateService _projectStateService;


	public AcadNetFactory(
		IAcadObjectFactory objFactory
		, INetObjectSerializer objectSerializer
		, INetBuilder netBuilder
		, IObjectDataAccessComponent objectDataAccess
		, IWoHLGraphIterator woHLGraphIterator
		, IAcadWoLinker objectLinker
		, INetObjectInstanceFactory instanceFactory
		, IAcadNetAreaContourAttacher netAreaContourAttacher,
		IDatabaseProxyComponent databaseProxyComponent,
		IProjectStateService projectStateService)
	{
		// Each dependency is checked before any field is set, so a failed construction leaves no
		// half-filled factory.
		Guard.ThrowIf.Argument.IsNull(projectStateService, nameof(projectStateService));
		Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
		Guard.ThrowIf.Argument.IsNull(netAreaContourAttacher, nameof(netAreaContourAttacher));
		Guard.ThrowIf.Argument.IsNull(instanceFactory, nameof(instanceFactory));
		Guard.ThrowIf.Argument.IsNull(objectLinker, nameof(objectLinker));
		Guard.ThrowIf.Argument.IsNull(objFactory, nameof(objFactory));
		Guard.ThrowIf.Argument.IsNull(objectSerializer, nameof(objectSerializer));
		Guard.ThrowIf.Argument.IsNull(netBuilder, nameof(netBuilder));
		Guard.ThrowIf.Argument.IsNull(objectDataAccess, nameof(objectDataAccess));
		Guard.ThrowIf.Argument.IsNull(woHLGraphIterator, nameof(woHLGraphIterator));

		_objFactory = objFactory;
		_objectSerializer = objectSerializer;
		_netBuilder = netBuilder;
		_objectDataAccess = objectDataAccess;
		_woHLGraphIterator = woHLGraphIterator;
		_objectLinker = objectLinker;
		_instanceFactory = instanceFactory;
		_netAreaContourAttacher = netAreaContourAttacher;
		_databaseProxyComponent = databaseProxyComponent;
		_projectStateService = projectStateService;
	}

	#region Члены IAcadNetFactory

	public IAcadNet NewNet()
	{
		// AcadNet takes the serializer before the object factory, which is the reverse of this
		// constructor's order, so keep this argument order in line with AcadNet's signature.
		return
			new AcadNet
			(
				_objectSerializer
				, _objFactory
				, _netBuilder
				, _objectDataAccess
				, _woHLGraphIterator
				, _objectLinker
				, _instanceFactory
				, _netAreaContourAttacher
				, _databaseProxyComponent
				, _projectStateService
				);
	}

	public void OnLoadNet(EventHandler eventHandler)
	{
		// The event is static and nothing here removes the handler, so it stays referenced for as
		// long as the AcadNet type lives.
		AcadNet.OnLoadNet += eventHandler;
	}

	public void OnLoadObjects(EventHandler eventHandler)
	{
		AcadNet.OnLoadObjects += eventHandler;
	}

	#endregion
}
