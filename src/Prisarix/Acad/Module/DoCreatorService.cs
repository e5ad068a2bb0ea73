/*
 * Creates drawing data objects of a requested type inside a net. Create builds the instance, has a
 * native wrapper create the backing object under the type's registered name, attaches the
 * resulting global id, adds the node to the net's model, raises the creation event and saves.
 * Create<T> casts that result to T. CreateFromDb first selects a database record, maps it to a
 * data type, creates through Create, and then links the new object to the record's id. Each
 * creation runs while a database setter for the given paper is held.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Cad.Impl;
using Prisarix.Data;
using Prisarix.Toolware;
using Prisarix.Utils;
using JetBrains.Annotations;
using System;
using Prisarix.Acad;

namespace Prisarix.Acad.Module;

[Component]
[UsedImplicitly]
internal sealed class DoCreatorService :
    IDoCreatorService
{
    private readonly IObjectCreatorNotifier _objectCreatorNotifier;
    private readonly IAcadDBSetter _acadDBSetter;
    private readonly IDatabaseProxyComponent _database;
    private readonly IWoFactory _wrapFactory;
    private readonly IDbDataToAcadDataDictionary _dbToDoMapper;
    private readonly INetObjectInstanceFactory _netObjectInstanceFactory;
    private readonly IUgoDataBankComponent _ugoDataBankComponent;

    public DoCreatorService(IObjectCreatorNotifier objectCreatorNotifier, IAcadDBSetter acadDBSetter,
        IDatabaseProxyComponent database, IWoFactory wrapFactory, IDbDataToAcadDataDictionary dbToDoMapper,
        INetObjectInstanceFactory netObjectInstanceFactory, IUgoDataBankComponent ugoDataBankComponent)
    {
        Guard.ThrowIf.Argument.IsNull(ugoDataBankComponent, nameof(ugoDataBankComponent));
        Guard.ThrowIf.Argument.IsNull(objectCreatorNotifier, nameof(objectCreatorNotifier));
        Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
        Guard.ThrowIf.Argument.IsNull(database, nameof(database));
        Guard.ThrowIf.Argument.IsNull(wrapFactory, nameof(wrapFactory));
        Guard.ThrowIf.Argument.IsNull(dbToDoMapper, nameof(dbToDoMapper));
        Guard.ThrowIf.Argument.IsNull(netObjectInstanceFactory, nameof(netObjectInstanceFactory));
        _objectCreatorNotifier = objectCreatorNotifier;
        _acadDBSetter = acadDBSetter;
        _database = database;
        _wrapFactory = wrapFactory;
        _dbToDoMapper = dbToDoMapper;
        _netObjectInstanceFactory = netObjectInstanceFactory;
        _ugoDataBankComponent = ugoDataBankComponent;
    }

    /// <summary>
    /// Returns null when nothing is selected for selType or the record has no mapped data type.
    /// </summary>
    public AcadData? CreateFromDb(IAcadNet net, Type selType, int paperId)
    {
        if (_database.SelectDbObject(selType) is not IDbObject element)
            return null;

        Type? type = _dbToDoMapper.DataType(element);
        if (type == null)
            return null;

        AcadData? doData = Create(net, type, paperId);

        // An object that cannot carry a database id is deleted again, so no unlinked object is
        // left in the net.
        if (doData is not IDbIdProvider idProvider)
        {
            doData!.Delete();
            return null;
        }

        // Objects that stand for several record types also keep the concrete record type, set
        // before DbId and Save so both are stored by the same save.
        if (doData is IDbIdMultipleTypeProvider mf)
            mf.DbType = element.GetType();

        idProvider.DbId = element.DbId;
        doData.Save();
        return doData;
    }

    /// <summary>
    /// Returns null both when creation yields null and when the created object is not a T.
    /// </summary>
    public T? Create<T>(IAcadNet net, int paperId)
        where T : class, IAcadData
    {
        T? doData = Create(net, typeof(T), paperId) as T;

        return doData;
    }

    public AcadData? Create(IAcadNet net, Type objType, int paperId)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        Guard.ThrowIf.Argument.IsNull(objType, nameof(objType));

        string typeName = _ugoDataBankComponent.GetTypeName(objType);

        // The setter lives until the method returns, so every step below, including Save, runs
        // while it is active.
        using var dbSetter = new DisposableDataBaseSetter(paperId, _acadDBSetter);

        AcadData? doData = _netObjectInstanceFactory.CreateInstance(net, objType) as AcadData;
        CwAssert.Assert(doData != null);

        GlobalId glbId;
        // The wrapper is disposed as soon as the global id is read; only the id is used after this
        // block.
        using (IWsDoWrapper wrapper = _wrapFactory.NewWsDoWrapper())
        {
            CwAssert.Assert(wrapper.Create(typeName, null, null) == ErrCode.NoError);
            glbId = wrapper.GlbId;
        }

        // The id is attached and the node added to the model before the event is raised, so
        // handlers receive an object that is already bound and present in the net.
        doData!.Attach(glbId);
        ((IModelRepositoryInternal)net.ModelObjects).AddNetNode(doData);

        _objectCreatorNotifier.InvokeDoObjectCreated(doData);
        doData.Save();

        return doData;
    }
}
