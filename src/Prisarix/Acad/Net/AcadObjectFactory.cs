using System;
using JetBrains.Annotations;
using Prisarix.Acad.Module;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;
using Prisarix.Acad;

namespace Prisarix.Acad.Net;

/// <summary>
/// Клас фабрики обьектов
/// </summary>
[UsedImplicitly]
[Component]
internal sealed class AcadObjectFactory : IAcadObjectFactory
{
	private readonly IDoCreatorService _doCreator;
	private readonly IWoFactory _woFactory;
	private readonly INetObjectInstanceFactory _instanceFactory;
	private readonly IObjectDefaultDataSetterContainer _defaultDataSetter;

	/// <summary>
	/// Every dependency is null-checked before assignment, so the factory fails at construction
	/// rather than at first use.
	/// </summary>
	public AcadObjectFactory(IDoCreatorService doCreator, IWoFactory woFactory, INetObjectInstanceFactory instanceFactory,
		IObjectDefaultDataSetterContainer defaultDataSetter)
	{
		Guard.ThrowIf.Argument.IsNull(defaultDataSetter, nameof(defaultDataSetter));


		Guard.ThrowIf.Argument.IsNull(doCreator, nameof(doCreator));
		Guard.ThrowIf.Argument.IsNull(woFactory, nameof(woFactory));
		Guard.ThrowIf.Argument.IsNull(instanceFactory, nameof(instanceFactory));

		_doCreator = doCreator;
		_woFactory = woFactory;
		_instanceFactory = instanceFactory;
		_defaultDataSetter = defaultDataSetter;
	}

	#region IAcadObjectFactory Members

	/// <summary>
	/// Creates an object from a database for a specific paper in a specific network
	/// </summary>
	/// <param name="net">Network for which the model is being created</param>
	/// <param name="selType">Selection mode</param>
	/// <param name="paperId"></param>
	/// <returns></returns>
	public IAcadData CreateDoFromDb(IAcadNet net, Type selType, int paperId)
	{
		return _doCreator.CreateFromDb(net, selType, paperId);
	}

	public T CreateDo<T>(IAcadNet net, int paperId) where T : class, IAcadData
	{
		return _doCreator.Create<T>(net, paperId);
	}

	/// <summary>
	/// Creates a instance of type type with arguments
	/// </summary>
	/// <param name="net">Network for which the model is being created</param>
	/// <param name="doType">Type of object to be created</param>
	/// <param name="paperId"></param>
	/// <returns></returns>
	public IAcadData CreateDo(IAcadNet net, Type doType, int paperId)
	{
		return _doCreator.Create(net, doType, paperId);
	}

	/// <summary>
	/// Creates a instance of type type with arguments
	/// </summary>
	/// <param name="net">Network for which the model is being created</param>
	/// <param name="woType">Type of object to be created</param>
	/// <param name="wo"></param>
	/// <param name="woParamSetter"></param>
	/// <returns></returns>
	public IAcadNode CreateWo(IAcadNet net, Type woType, IWsWoWrapper wo, Action<IWsWoWrapper> woParamSetter)
	{
		// Fails if the instance factory yields anything other than an AcadNode for the given type.
		var node = _instanceFactory.CreateInstance(net, woType) as AcadNode;
		if (node == null)
		{
			throw new Exception("Invalid type in wo creation process");
		}

		// The node takes its identity from the wrapped drawing object; a null id would make it
		// impossible to key in the repository.
		node.AcId = wo.GlbId;
		if (node.AcId.IsNull)
		{
			throw new Exception("Net.createWo: AcId must not be null");
		}

		((IModelRepositoryInternal) net.ModelObjects).AddNetNode(node);
		try
		{
			wo.Open();
			// Attach is called once with the raw object, then again after woParamSetter so the
			// node picks up the changed parameters.
			node.Attach(wo);

			if (woParamSetter != null)
			{
				woParamSetter(wo);
				node.Attach(wo);
			}
		}
		finally
		{
			// Close runs even if Attach or the setter throws, so the wrapper is never left open;
			// the node stays registered in that case.
			wo.Close();
		}

		// Create, default data and Save run only after the wrapper is closed, in that order, so
		// defaults are part of the first save.
		node.Create();
		_defaultDataSetter.SetDefaultDataToObject(node);
		node.Save();
		return node;
	}

	/// <summary>
	/// Deletes an AcadObject from the database and from the display
	/// </summary>
	/// <param name="delObj"></param>
	public void Delete(IAcadObject delObj)
	{
		// Objects without an id were never stored, so there is nothing to delete.
		var objId = delObj.AcId;
		if (objId.IsNull)
		{
			return;
		}

		// Data objects and drawing objects need different wrappers; each wrapper is disposed right
		// after the delete.
		if (_woFactory.IsDataObject(objId))
		{
			using (var woWrapper = _woFactory.NewWsDoWrapper())
			{
				woWrapper.Delete(objId);
			}
		}
		else
		{
			using (var woWrapper = _woFactory.NewWsWoWrapper())
			{
				woWrapper.Delete(objId);
			}
		}
	}

	#endregion
}
