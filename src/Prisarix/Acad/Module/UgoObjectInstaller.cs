/*
 * Places UGO objects on the plan of the current document and announces them. SetUgoObject locks
 * the document and applies the forced-modifier rule. It then calls SetWoOnPlan repeatedly while
 * multiply.IsTrue, stopping at the first null result. After resetting the jig operation,
 * CreateObjects may ask the user for a database id, applies it to all new objects and raises the
 * creation notifications. The document is unlocked in a finally block.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad.Events;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Utils;

namespace Prisarix.Acad.Module;

[Component(typeof(IUgoObjectInstaller))]
public sealed class UgoObjectInstaller : IUgoObjectInstaller
{
	private readonly IUgoTypes _ugoTypesComponent;
	private readonly IWoCreatorComponent _woCreatorComponent;
	private readonly IObjectCreatorNotifier _objectCreatorNotifier;
	private readonly IWoObjectFactory _woObjectFactory;
	private readonly IDatabaseProxyComponent _databaseProxyComponent;
	private readonly IDocumentLocker _documentLocker;
	private readonly ICwCadDrawManager _cwCadDrawManager;
	private readonly IObjectDefaultDataSetterContainer _defaultDataSetter;
	private readonly IAcadDBSetter _acadDBSetter;

	public UgoObjectInstaller(IObjectCreatorNotifier objectCreatorNotifier, IWoCreatorComponent woCreatorComponent, IUgoTypes ugoTypesComponent, IWoObjectFactory woObjectFactory, IDatabaseProxyComponent databaseProxyComponent, IDocumentLocker documentLocker, ICwCadDrawManager cwCadDrawManager, IObjectDefaultDataSetterContainer defaultDataSetter, IAcadDBSetter acadDBSetter)
	{
		Guard.ThrowIf.Argument.IsNull(cwCadDrawManager, nameof(cwCadDrawManager));
		Guard.ThrowIf.Argument.IsNull(documentLocker, nameof(documentLocker));
		Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
		Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
		Guard.ThrowIf.Argument.IsNull(ugoTypesComponent, nameof(ugoTypesComponent));
		Guard.ThrowIf.Argument.IsNull(woCreatorComponent, nameof(woCreatorComponent));
		Guard.ThrowIf.Argument.IsNull(objectCreatorNotifier, nameof(objectCreatorNotifier));
		Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
		Guard.ThrowIf.Argument.IsNull(defaultDataSetter, nameof(defaultDataSetter));

		_objectCreatorNotifier = objectCreatorNotifier;
		_woCreatorComponent = woCreatorComponent;
		_ugoTypesComponent = ugoTypesComponent;
		_woObjectFactory = woObjectFactory;
		_databaseProxyComponent = databaseProxyComponent;
		_documentLocker = documentLocker;
		_cwCadDrawManager = cwCadDrawManager;
		_defaultDataSetter = defaultDataSetter;
		_acadDBSetter = acadDBSetter;
	}

	public List<IAcadNode> SetUgoObject(IAcadNet net, WoUgoData ugoData, MultiplyInstallation multiply, bool isShowDbAgent, bool isShowPp = true, ObjectCreationMode creationMode = ObjectCreationMode.Default)
	{
		List<IAcadNode> newObjects = new List<IAcadNode>();
		try
		{
			// When the target is not the current document, an empty list is returned before any
			// object is created.
			if (!_acadDBSetter.IsCurrentDoc()) return newObjects;
			_documentLocker.LockCurrentDocument();
			// The modifier flag is set before the loop, so every object created below sees it.
			CheckForcedModifierBehavior(ugoData);
			// The do-while always makes at least one attempt; multiply.IsTrue is read again after
			// each success, and a null result ends the loop.
			do
			{
				IAcadNode addedObject = SetWoOnPlan(net, ugoData);
				if (addedObject == null)
					break;
				newObjects.Add(addedObject);
			}
			while (multiply.IsTrue);
			_cwCadDrawManager.ResetElementJigOperationType();

			CreateObjects(ugoData, isShowDbAgent, isShowPp, newObjects, creationMode);

			foreach (var newObject in newObjects)
			{
				if (newObject != null)
					newObject.UpdateView(false);
			}
			return newObjects;
		}
		finally
		{
			_documentLocker.UnlockCurrentDocument();
		}
	}

	private void CreateObjects(WoUgoData ugoData, bool isShowDbAgent, bool isShowPp, List<IAcadNode> newObjects, ObjectCreationMode creationMode = ObjectCreationMode.Default)
	{
		int id = -1;
		// Only the first new object decides whether the user is asked for a database id. No prompt
		// happens when it implements ICustomDbIdSetter, when isShowDbAgent is false, or when it
		// has no RefToDb. If the first object is null, the method returns without any
		// notification.
		if (newObjects.Count > 0)
		{
			var o = newObjects[0];
			if (o == null) return;
			if (!(o is ICustomDbIdSetter))
			{
				if (isShowDbAgent)
				{
					if (o.RefToDb != null)
						id = _databaseProxyComponent.SelectObjectDbIdByUser(o, ugoData.DbFilter);
				}
			}
		}
		foreach (var wo in newObjects)
		{
            // Default data and Save are applied only when the user picked an id; otherwise the
            // objects are passed on unchanged.
            if (id != -1)
            {
                if (wo is IDbIdProvider woIdProvider)
                    woIdProvider.DbId = id;
                _defaultDataSetter.SetDefaultDataToObject(wo);
                wo.Save();
            }
		}
		_objectCreatorNotifier.InvokeObjectsCreated(newObjects, creationMode);
		if (isShowPp)
			_objectCreatorNotifier.InvokeShowObjectCreated(newObjects);
	}

	public IAcadNode SetWoOnPlan(IAcadNet net, WoUgoData ugoData)
	{
		Guard.ThrowIf.Argument.IsNull(net, "net");
		// The wrapper is disposed by the using block on every return path, including the
		// successful one.
		IWsWoWrapper wo = _woCreatorComponent.CreateObject(ugoData);
		if (wo == null) return null;
		using (wo)
		{
			// A type id of 0 or below raises UgoCreated with the bare wrapper and returns null,
			// which also ends the placement loop.
			if (UgoSettedWithNoType(ugoData, wo)) return null;
			// The id is checked first because GetTypeById throws for unknown ids.
			if (!_ugoTypesComponent.ContainsTypeId(ugoData.UgoElemTypeId)) return null;
			Type classInfo = _ugoTypesComponent.GetTypeById(ugoData.UgoElemTypeId);
			if (classInfo == null) return null;
			// Only types derived from AcadNode can be created on the plan.
			if (!classInfo.IsSubclassOf(typeof(AcadNode))) return null;
			// GetObjectType looks up the same id again and turns any exception into null.
			Type objectType = GetObjectType(ugoData.UgoElemTypeId);
			if (objectType == null) return null;
			return net.ObjectFactory.CreateWo(objectType, wo);
		}
	}
	
	private bool UgoSettedWithNoType(WoUgoData ugoData, IWsWoWrapper wo)
	{
		if (ugoData.UgoElemTypeId <= 0)
		{
			_objectCreatorNotifier.InvokeUgoCreated(wo);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// The lookup exception is swallowed, so an unknown id leaves UgoModifier unchanged.
	/// </summary>
	public void CheckForcedModifierBehavior(WoUgoData ugoData)
	{
		if (ugoData.UgoElemTypeId > 0)
		{
			Type typeClassInfo = null;
			try
			{
				typeClassInfo = _ugoTypesComponent.GetTypeById(ugoData.UgoElemTypeId);
			}
			catch
			{
				//Ignore
			}
			if ((typeClassInfo != null) && (_woObjectFactory.ForcedModifierTypes.Contains(typeClassInfo)))
				ugoData.UgoModifier = true;
		}
	}

	private Type GetObjectType(int typeId)
	{
		Type type = null;
		try
		{
			type = _ugoTypesComponent.GetTypeById(typeId);
		}
		catch
		{
			//Ignore
		}
		return type;
	}
}
