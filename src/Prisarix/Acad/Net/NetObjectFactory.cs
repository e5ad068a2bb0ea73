using System;
using JetBrains.Annotations;
using Prisarix.Utils;
using Prisarix.Acad;

namespace Prisarix.Acad.Net;

/// <summary>
/// Клас фабрики обьектов
/// </summary>
[UsedImplicitly]
internal sealed class NetObjectFactory : INetObjectFactory
{
	/// <summary>
	/// Binds one net to the shared object factory so callers need not pass the net on each call.
	/// </summary>
	private readonly IAcadNet _net;
	private readonly IAcadObjectFactory _objectFactory;
	private readonly INetObjectInstanceFactory _instanceFactory;

	public NetObjectFactory(IAcadNet net, IAcadObjectFactory objectFactory, INetObjectInstanceFactory instanceFactory)
	{
		Guard.ThrowIf.Argument.IsNull(instanceFactory, nameof(instanceFactory));
		Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		Guard.ThrowIf.Argument.IsNull(objectFactory, nameof(objectFactory));
		_net = net;
		_objectFactory = objectFactory;
		_instanceFactory = instanceFactory;
	}

	/// <summary>
	/// Returns the raw instance; it is not registered in the net's repository here.
	/// </summary>
	public object CreateObjectInstance(Type objType)
	{
		return _instanceFactory.CreateInstance(_net, objType);
	}

	public IAcadData CreateDoFromDb(Type selType, int paperId)
	{
		return _objectFactory.CreateDoFromDb(_net, selType, paperId);
	}

	public T CreateDo<T>(int paperId) where T : class, IAcadData
	{
		return _objectFactory.CreateDo<T>(_net, paperId);
	}

	#region Implementation of INetObjectFactory

	/// <summary>
	/// Creates a instance of type type with arguments
	/// </summary>
	/// <param name="doType">Type of object to be created</param>
	/// <param name="paperId"></param>
	/// <returns></returns>
	public IAcadData CreateDo(Type doType, int paperId)
	{
		return _objectFactory.CreateDo(_net, doType, paperId);
	}

	/// <summary>
	/// Creates a instance of type type with arguments
	/// </summary>
	/// <param name="woType">Type of object to be created</param>
	/// <param name="wo"></param>
	/// <param name="woParamSetter"></param>
	/// <returns></returns>
	public IAcadNode CreateWo(Type woType, IWsWoWrapper wo, Action<IWsWoWrapper> woParamSetter = null)
	{
		// The created node is registered in this net, opened, defaulted and saved by the shared
		// factory.
		return _objectFactory.CreateWo(_net, woType, wo, woParamSetter);
	}

	/// <summary>
	/// Deletes an AcadObject from the database and from the display
	/// </summary>
	/// <param name="delObj"> объект для удаления </param>
	public void Delete(IAcadObject delObj)
	{
		// Removes the stored object only; the node stays in the net's repository.
		_objectFactory.Delete(delObj);
	}

	#endregion
}
